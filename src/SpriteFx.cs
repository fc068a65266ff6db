using GarsaLio;
using System.Collections;
using UnityEngine;

// This class rely on the deactivation from basefx
public class SpriteFx : SpawnableFx
{
    public tk2dSprite sprite;
    private float initialScale;

    public SpriteFx()
    {
    }

    protected override void Activate()
    {
        // Go into place and stick
        GoTweenConfig configScale = new GoTweenConfig().scale(initialScale);
        configScale.easeType = GoEaseType.BounceOut; // BounceOut
        Go.to(transform, 0.5f, configScale);

        // Deactivates at 0.4 seconds, before the 0.5 second bounce finishes.
        StartCoroutine(WaitAndDeactivate(0.4f)); // deactivate after the duration
    }

    // surcharge scale to half the asked scale (looks better)
    protected override void SetScale(float scale)
    {
        // Save this value
        initialScale = scale;
        // Reset scale to half, animation will bring it back
        base.SetScale(scale / 2);
    }

    internal void SetTexture(string textureName)
    {
        sprite.SetSprite(textureName);
    }

    public IEnumerator WaitAndDeactivate(float duration)
    {
        // stick a little bit, so user has a chance to see what happened, then dismiss
        yield return new WaitForSeconds(duration);

        Deactivate();
    }
}
