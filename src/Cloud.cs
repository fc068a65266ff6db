/*
 * Moves a pooled cloud sprite across the screen. Init picks a random texture variant and flip,
 * then tweens the cloud linearly to a point off the left edge and deactivates it when that tween
 * ends. Update can blend the color between two tints over a timer, but only once a caller turns on
 * both tint flags after Init.
 */
using GarsaLio;
using UnityEngine;

/// <summary>
/// Aniamted clouds, 
/// </summary>
public class Cloud : Spawnable
{
    private float scale;
    internal tk2dBaseSprite sprite;
    private bool flip;
    private Vector3 target = new Vector3(0, 0, 0);
    internal bool useTint;
    internal bool mixOverTime;
    internal Color tint1;
    internal Color tint2;
    internal Timer timer;
    internal float mixLength = 10;
    private GoTween tween;

    protected override void Activate()
    {
        base.Activate();
        sprite = gameObject.GetComponent<tk2dBaseSprite>();
    }
    
    internal void Init(float scale, tk2dSprite referenceSprite, Vector3 spawnPos, float speedOffset, int cloudTextures)
    {
        // Both flags are cleared on every Init, so a caller wanting a timed blend must set them,
        // tint1, tint2 and timer afterwards.
        useTint = false;
        mixOverTime = false;
        // Reset tint
        sprite.color = Color.white;

        // Scale
        HelperSprites.Scale(sprite, scale);

        // Texture
        int index = Random.Range(1, cloudTextures + 1); // from cloud1 to cloud3
        string textureNameOnly = referenceSprite.CurrentSprite.name;
        // Only the last character is swapped for the index, so the reference sprite's name must
        // end in a single variant digit; the int Random.Range excludes its upper bound, hence the
        // +1.
        string textureName = textureNameOnly.Remove(textureNameOnly.Length - 1) + index; // cloud remove1 -> cloud + 2
        sprite.SetSprite(referenceSprite.Collection, textureName);
        
        // Coin flip
        bool vflip = Random.value >= 0.5f;
        if (vflip)
        {
            HelperSprites.Flip(sprite, false, vflip);
        }

        // Speed
        float speed = Random.Range(14f, 20f);
        
        // Target
        target.x = ScreenLayout.GetScreenLeft() - 100;
        target.y = spawnPos.y;
        target.z = spawnPos.z;

        // Distance = Vector3.Distance (a, b)
        float distance = Vector3.Distance(target, transform.position);
        // With speed 16 and a distance of 1500 units this gives 24 seconds, before speedOffset
        // scales it.
        float duration = speed * (distance / 1000); // pixel per seconds, measure in world at 1280x800 resolution
        

        // Go
        GoTweenConfig config = new GoTweenConfig().position(target);
        config.onCompleteHandler += this.OnAnimationComplete;
        config.easeType = GoEaseType.Linear;

        Go.to(transform, duration * speedOffset, config);
    }

    internal void SetTint(Color tint1)
    {
        sprite.color = tint1;
    }

    private void Update()
    {
        if (useTint == false)
        {
            return;
        }
        if (mixOverTime == false)
        {
            return;
        }

        float timeNow = timer.GetTimePassed();
        
        // Past mixLength the color holds on tint2; before that, 5 of 10 seconds gives an even mix.
        if (timeNow > mixLength)
        {
            sprite.color = tint2;
        }
        else
        {
            sprite.color = Color.Lerp(tint1, tint2, timeNow / mixLength);
        }
    }

    public void OnAnimationComplete(AbstractGoTween tween)
    {
        Deactivate();
    }
}
