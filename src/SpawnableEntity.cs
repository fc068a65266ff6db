/*
 * Base for pooled entities, adding score reporting and an anti-gravity magnet effect. The
 * parameterless MoveToMagnet picks a jittered point on screen, and the overload stops physics,
 * kills running tweens and tweens position and rotation there over 0.2 seconds. DropFromMagnet
 * turns gravity back on and throws the object.
 */
using BunnyBonker;
using GarsaLio;
using UnityEngine;

/// <summary>
/// generic stuff that comon entoties would need
/// </summary>
public class SpawnableEntity : Spawnable
{
    public SpawnableEntity()
    {
    }

    protected void UpdateScore(int score)
    {
        ScoreManager.Instance.AddToScore(score);
    }
    
    // Generic effect that will make all payload that got in the 
    // anti gravity field go to the same magnet point
    internal void MoveToMagnet()
    {
        // With level gravity the point sits 100 units below the screen top, otherwise at the
        // vertical center; x then jitters by up to 35 units and y by up to 5.
        float magnetY;
        if (LevelTemplates.GetCurrentLevel().useGravity)
        {
            magnetY = ScreenLayout.GetScreenTop() - 100;
        }
        else
        {
            magnetY = ScreenLayout.GetScreenYcenter();
        }

        var targetPos = new Vector3(0, 0, 0);
        targetPos.x = ScreenLayout.GetScreenXcenter();
        targetPos.x += Random.Range(-35f, 35f);
        targetPos.y = magnetY + Random.Range(-5f, 5f);

        targetPos.z = transform.localPosition.z;

        MoveToMagnet(targetPos, transform.eulerAngles.z);
    }

    internal void MoveToMagnet(Vector3 targetPos, float targetAngle)
    {
        if (gameObject.rigidbody != null)
        {
            rigidbody.isKinematic = true;
            gameObject.rigidbody.useGravity = false;
        }

        // Killing existing tweens first keeps a drop or throw tween from fighting the magnet move.
        Go.killAllTweensWithTarget(transform);
        var config = new GoTweenConfig().position(targetPos);
        config.easeType = GoEaseType.QuadIn;
        config.onCompleteHandler += this.OnAnimationToMagnetComplete;
        Go.to(gameObject.transform, 0.2f, config);

        // apply rotation seperatly
        if (targetAngle != transform.eulerAngles.z)
        {
            var rot = transform.eulerAngles;
            rot.z = targetAngle;
            var configRot = new GoTweenConfig().rotation(rot);
            configRot.easeType = GoEaseType.Linear;
            Go.to(gameObject.transform, 0.2f, configRot);
        }
    }

    internal void DropFromMagnet()
    {
        Go.killAllTweensWithTarget(transform);
        gameObject.rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        HelperPhysic.Throw(gameObject, 500, 500, 0, 0, -1, 0, false, 20, 45);
    }

    private void OnAnimationToMagnetComplete(AbstractGoTween tween)
    {
        // The shocked animation is skipped if the entity started deactivating during the move.
        if (deactivating == false)
        {
            // tigger a shocked anim
            HelperAnimate.AnimShocked(gameObject, 1, 3, 3, 3, 1);
        }
    }
}
