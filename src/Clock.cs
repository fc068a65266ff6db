/*
 * A power-up that, when tapped, rings a bell, adds a random 3 to 5 seconds to the game clock,
 * shows that amount as a bonus and deactivates at once.
 */
using BunnyBonker;
using GarsaLio;
using UnityEngine;

public class Clock : PowerUp
{
    #region OVERRIDE
    protected override void OnHit()
    {
        base.OnHit();

        HelperSound.PlaySound(SoundNames.ChineseBell);

        int randomInSec = Random.Range(3, 6);

        GameStatic.GetCurrentGameLoop().AddTimeBonus(randomInSec);

        Bonus bonus = Spawner.SpawnBonus(transform.parent.gameObject, transform.localPosition, 0.5f, 0);
        bonus.SetTimeBonus(randomInSec);

        Deactivate();
    }
    #endregion
}
