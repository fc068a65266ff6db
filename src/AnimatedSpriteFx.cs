using GarsaLio;
using System.Collections;
using UnityEngine;

public class AnimatedSpriteFx : SpawnableFx
{
    public tk2dSpriteAnimator sprite;
    /// <summary>
    /// Seconds to hold the last frame; zero or less deactivates as soon as the clip ends.
    /// </summary>
    private float holdLastFrame; // amount of time to show the last sprite before desactivation
    private bool fadeOut;

    public AnimatedSpriteFx()
    {
    }

    private void Awake()
    {
        // Subscribed once in Awake, never per activation, so pooled reuse does not add duplicate
        // handlers.
        sprite.AnimationCompleted += this.AnimationCompleteDelegate;
        Init();
    }

    protected virtual void Init()
    {
    }

    protected override void Activate()
    {
        // Restores full alpha, since a previous fade out leaves the pooled sprite transparent.
        HelperSprites.SetAlpha(sprite, 1);
    }
    /// <summary>
    /// Set the animation to play, based on it's end, keep last frame or fade out
    /// Set to 10 to allow a fade out on the last frame
    /// </summary>
    internal void SetAnimation(string animationName, float holdLastFrame = 3, bool fadeOut = false)
    {
        this.holdLastFrame = holdLastFrame;
        this.fadeOut = fadeOut;

        if (!string.IsNullOrEmpty(animationName))
        {
            sprite.Play(animationName);
        }
        else
        {
            sprite.Play();
        }
        if (fadeOut)
        {
            StartCoroutine(WaitAndFadeOut());
        }
    }

    public IEnumerator WaitAndFadeOut()
    {
        // Wait 3 seconds, then fade over 3 more, so a fading effect lives about 6 seconds whatever
        // the clip length.
        yield return new WaitForSeconds(3);

        // fade out
        Color color = new Color(sprite.Sprite.color.r, sprite.Sprite.color.g, sprite.Sprite.color.b, 0);
        GoTweenConfig fade = new GoTweenConfig().colorProp("color", color); // for custom color class, exposed float
        fade.onCompleteHandler += OnFadeOutComplete;
        fade.easeType = GoEaseType.QuadOut;
        Go.to(sprite.Sprite, 3, fade);
    }

    public void OnFadeOutComplete(AbstractGoTween tween)
    {
        Deactivate();
    }

    /// <summary>
    /// All anim are played automaticaly, and the last one listen to what user request
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="clip"></param>
    private void AnimationCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        sprite.Stop();

        // Fadeout will deactivate when it's done
        if (fadeOut)
        {
            return;
        }

        if (holdLastFrame > 0)
        {
            StartCoroutine(WaitAndDeactivate());
        }
        else
        {
            Deactivate();
        }
    }

    public IEnumerator WaitAndDeactivate()
    {
        yield return new WaitForSeconds(holdLastFrame);

        Deactivate();
    }
}
