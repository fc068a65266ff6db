/*
 * Starts the particle system on activation, then deactivates the object once Update sees it
 * stopped.
 */
using GarsaLio;
using UnityEngine;

public class ParticleFx : SpawnableFx
{

    public ParticleFx()
    {
    }

    protected override void Activate()
    {
        gameObject.particleSystem.Play();
    }

    private void Update()
    {
        if (gameObject.particleSystem.isPlaying == false)
        {
            Deactivate();
        }
    }
}
