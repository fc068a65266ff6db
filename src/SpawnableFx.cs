/*
 * Common base type for pooled visual effects; it adds nothing to Spawnable.
 */
using GarsaLio;
using UnityEngine;

public class SpawnableFx : Spawnable
{ 
    public SpawnableFx()
    {
    }
}
