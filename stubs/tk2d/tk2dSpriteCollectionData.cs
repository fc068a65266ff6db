// Stand-in for tk2dSpriteCollectionData (2D Toolkit): a named set of sprites (here any sprite name is accepted).
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
