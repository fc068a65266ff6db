/*
 * A power-up that, when tapped, puts the scene into an anti-gravity mode for three timer units and
 * then puts it back. OnHit is guarded by a static flag that every AntiGravity instance shares. It
 * sets the shared current power-up and calls ApplyMagnet, which pauses spawning, changes bunnies,
 * payloads and rockets, shows the HUD and starts the inherited timer. When the timer stops, or
 * when Pop runs while the mode is on, RestoreGravity reverses those steps and clears the flag.
 */
using BunnyBonker;
using GarsaLio;
using System.Collections.Generic;
using UnityEngine;

public class AntiGravity : PowerUp
{
    /// <summary>
    /// Static, so a second AntiGravity that is hit while the mode runs does nothing.
    /// </summary>
    private static bool isAntiGravityOn = false;

    #region OVERRIDE
    protected override void OnHit()
    {
        if (isAntiGravityOn)
            return;

        isAntiGravityOn = true;

        PowerUp.currentPowerUp = PowerUpType.AntiGravity;

        base.OnHit();
        ApplyMagnet();
    }
    #endregion

    #region BEHAVIOUR

    private void ApplyMagnet()
    {
        soundAudioId = HelperSound.PlaySound(SoundNames.PowerUp_Magnet);

        //Change Bunny state to antigravity
        GameStatic.GetCurrentGameLoop().SpawnEntities(false);

        List<Rocket> rockets = new List<Rocket>();
        // The loop runs over a copied array, so it is unaffected if the spawned collection changes
        // while states change.
        Spawnable[] spawned = Spawner.GetSpawned().ToArray();
        foreach (Spawnable sp in spawned)
        {
            // Is it a bunny?
            if (sp is Bunny)
            {
                Bunny b = (Bunny)sp;

                // Bunnies riding a vehicle keep their current state.
                if (b.inAvehicule)
                    continue;

                b.ChangeState(AIStatesTypes.AntiGravity);
            }
            else if (sp is PayLoad)
            {
                PayLoad p = (PayLoad)sp;

                if (p.IsThrowing())
                    p.CancelThrow();

                p.MoveToMagnet();
            }
            else if (sp is Rocket)
            {
                rockets.Add((Rocket)sp);
            }
        }//end foreach spawned

        PlaceAlongACircle(rockets);

        HudManager.Instance.ShowAntiGravityMode();

        InitTimer();
        // When the timer ends, TimerStop calls OnTimerStop through the subscription made in
        // InitTimer.
        timer.StartTimer(3);
    }

    private void PlaceAlongACircle(List<Rocket> rockets)
    {
        if (rockets == null || rockets.Count < 1)
            return;

        foreach (Rocket rocket in rockets)
        {
            rocket.ChangeState(AIStatesTypes.RocketAntiGravity);
        }
    }

    protected override void OnTimerStop()
    {
        // Nothing happens if deactivation is already under way or the object is inactive.
        if (deactivating)
            return;

        if (!gameObject.activeSelf)
            return;

        RestoreGravity();

        Deactivate();
    }

    private void RestoreGravity()
    {
        PowerUp.currentPowerUp = PowerUpType.None;
        // The timer is cancelled here as well, because Pop can reach this method before the timer
        // has fired.
        CancelTimer();

        GameStatic.GetCurrentGameLoop().SpawnEntities(true);

        Spawnable[] spawned = Spawner.GetSpawned().ToArray();
        foreach (Spawnable sp in spawned)
        {
            // Is it a bunny?
            if (sp is Bunny)
            {
                Bunny b = (Bunny)sp;

                b.ChangeToNextState();
            }
            else if (sp is PayLoad)
            {
                PayLoad p = (PayLoad)sp;

                p.Drop(false);
            }
            else if (sp is Rocket)
            {
                Rocket r = (Rocket)sp;

                // Rockets are not returned to an earlier state; each one explodes.
                r.Explode();
            }

        }//end foreach spawned

        HudManager.Instance.HideAntiGravityMode();

        isAntiGravityOn = false;
    }
    #endregion

    internal override void Pop()
    {
        // Popping during the effect restores gravity first, so the scene is not left in
        // anti-gravity and the static flag is cleared.
        if (isAntiGravityOn)
            RestoreGravity();

        base.Pop();
    }
}
