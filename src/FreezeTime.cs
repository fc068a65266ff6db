/*
 * A power-up that, when tapped, sets the tween time scale to 0.1, pauses spawning and shows the
 * freeze HUD for three seconds, then restores everything and deactivates. A static flag shared by
 * all instances blocks a second freeze while one is running. The work is split across two
 * coroutines: a short wait before Freeze, then a three-second wait before UnFreeze. Each coroutine
 * stops if the object is deactivating or inactive, and Pop unfreezes early when the flag is still
 * set.
 */
using BunnyBonker;
using GarsaLio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreezeTime : PowerUp
{
    private static bool isFreezingOn=false;

    #region OVERRIDE
    protected override void OnHit()
    {
        if (isFreezingOn)
            return;

        isFreezingOn = true;

        base.OnHit();

        StartCoroutine(WaitAndFreeze());
    }
    #endregion

    #region BEHAVIOUR

    public IEnumerator WaitAndFreeze()
    {
        yield return new WaitForSeconds(0.01f);

        if (deactivating)
            yield break;

        if (!gameObject.activeSelf)
            yield break;

        Freeze();
    }

    private void Freeze()
    {
        soundAudioId = HelperSound.PlaySound(SoundNames.PowerUp_Wind);

        //Slow down everything
        HelperAnimate.SetTweenTimeScale(0.1f,null);

        GameStatic.GetCurrentGameLoop().SpawnEntities(false);
        HudManager.Instance.ShowFreezeMode();

        StartCoroutine(WaitAndUnfreeze());
    }

    public IEnumerator WaitAndUnfreeze()
    {
        yield return new WaitForSeconds(3.0f);

        if (deactivating)
            yield break;

        if (!gameObject.activeSelf)
            yield break;

        UnFreeze();
    }

    private void UnFreeze()
    {
        StopCoroutine("WaitAndUnfreeze");

        HelperAnimate.SetTweenTimeScale(1f, null);

        GameStatic.GetCurrentGameLoop().SpawnEntities(true);
        HudManager.Instance.HideFreezeMode();
        isFreezingOn = false;

        Deactivate();
    }
    #endregion

    internal override void Pop()
    {
        if (isFreezingOn)
            UnFreeze();

        //stop sound
        HelperSound.StopSound(soundAudioId);

        base.Pop();
    }
}
