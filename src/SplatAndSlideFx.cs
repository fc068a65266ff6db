using GarsaLio;
using UnityEngine;

/// <summary>
/// Also slide down slowly, but stay the time of an explosion
/// </summary>
public class SplatAndSlideFx : AnimatedSpriteFx
{
    private Vector3 slideScale;
    private Vector3 slideTranslate;

    public SplatAndSlideFx()
    {
    }

    protected override void Init()
    {
        base.Init();
        slideScale = new Vector3(0.95f, 1.3f, 1); // X shoudl do an idle squash
        slideTranslate = new Vector3(0, 0, 0);
    }


    /// <summary>
    /// The effect play, then kill its self after a delay
    /// </summary>
    protected override void Activate()
    {
        base.Activate();

        // Drawn on hud level 4.
        HelperSprites.SetHudLevel(gameObject, 4);

        // Make the path grow in
        GoTweenConfig configScale = new GoTweenConfig().scale(slideScale);
        configScale.easeType = GoEaseType.QuadInOut;
        Go.to(transform, 5f, configScale);

        // Make it slowly slide down
        slideTranslate.x = transform.position.x;
        // Slides 500 down over 8 seconds; completion of this move deactivates, and the 5 second
        // scale ends well before it.
        slideTranslate.y = transform.position.y - 500;
        slideTranslate.z = transform.position.z;
        GoTweenConfig configMove = new GoTweenConfig().position(slideTranslate);
        configMove.easeType = GoEaseType.QuadIn;
        configMove.onCompleteHandler += this.OnAnimationComplete;
        Go.to(transform, 8f, configMove);

        // Coin flip
        if (Random.value >= 0.5f)
        {
            HelperSprites.Flip(sprite.Sprite, true, false);
        }

        // Add some randomness to orientation
        sprite.gameObject.transform.localRotation = Quaternion.AngleAxis(Random.Range(-30f, 30f), Vector3.forward);
    }

    public void OnAnimationComplete(AbstractGoTween tween)
    {
        Deactivate();
    }


    protected override void SetRotation(float angle)
    {
        // rotated in the world is too confusing, so ignore the rotation completly
        angle = 0;
        // Any requested rotation is replaced by 0.
        base.SetRotation(angle);
    }

    protected override void SetScale(float scale)
    {
        // add randomness in splat, they are wither too small or too big
        base.SetScale(scale * Random.Range(0.8f, 1.3f));
    }
}
