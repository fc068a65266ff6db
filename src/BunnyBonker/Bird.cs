/*
 * Bird is an FsmEntity that adds no members of its own.
 */
using UnityEngine;

namespace BunnyBonker
{
    public class Bird : FsmEntity
    {
    }

}
