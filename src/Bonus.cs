using GarsaLio;
using System.Collections;
using UnityEngine;

// This class rely on the deactivation from basefx
// Can animate
public class Bonus : SpawnableFx
{
    public tk2dTextMesh text;
    public tk2dSlicedSprite background;
    private Vector3 upTarget = new Vector3(0, 0, 0);

    public Bonus()
    {
    }

    /// <summary>
    /// Show a value for the bonus
    /// </summary>
    internal void SetScore(int score, float moveToY = 60)
    {
        bool showBackground = false;
        // A zero score shows nothing; the pop-up returns to the pool at once.
        if (score == 0)
        {
            Deactivate();
            return;
        }

        string msg = string.Empty;
        string color = string.Empty;
        bool moveUp = true;
        float scaleTo = 1f;
        
        // sign
        if (score > 0)
        {
            msg = "+";
            // Leading caret codes pick the text color: one for gains, another for losses.
            color = "^0";
        }
        else if (score < 0)
        {
            msg = "-";
            color = "^2";
            // Losses are shown slightly larger.
            scaleTo = 1.2f;
        }

        // amount
        showBackground = false;
        // The sign is already in msg, so only the magnitude is appended.
        msg += Mathf.Abs(score);
        
        SetText(msg, moveUp, showBackground, color, moveToY, scaleTo);
    }

    /// <summary>
    /// Set a value for bonus fx
    /// </summary>
    internal void SetTimeBonus(int bonus)
    {
        string msg = "+" + bonus + " SEC";
        bool moveUp = false;
        bool showBackground = false;

        SetText(msg, moveUp, showBackground, "^3");
    }

    private void SetText(string msg, bool moveUp, bool showBackground, string color = "^0", float moveToY = 60, float scaleTo = 1f)
    {
        background.gameObject.SetActive(showBackground);

        // Forcing the level
        // puch it to the middle level of hud, so if something is displayed over at the same area
        // it will behind
        HelperSprites.SetHudLevel(gameObject, 1);

        // Text
        text.text = color + msg;
        text.Commit();

        // Reset
        var scale = transform.localScale;
        // Starts tiny so the bounce tween grows it in.
        scale.x = 0.1f;
        scale.y = 0.1f;
        transform.localScale = scale;
        
        // Go into place and stick
        GoTweenConfig configScale = new GoTweenConfig().scale(scaleTo);
        configScale.easeType = GoEaseType.BounceOut;
        Go.to(transform, 0.5f, configScale);

        // -> go -> stick
        if (moveUp)
        {
            upTarget.x = transform.position.x;
            upTarget.y = transform.position.y + moveToY;
            upTarget.z = transform.position.z;
            GoTweenConfig configMove = new GoTweenConfig().position(upTarget);
            configMove.easeType = GoEaseType.QuadIn;
            Go.to(transform, 0.4f, configMove);
        }

        // Shrink time scales inversely with the rise: 60 gives 0.2 seconds, 30 gives 0.4. A
        // moveToY of 0 divides by zero.
        float animDuration = 0.2f * (60 / moveToY);
        
        StartCoroutine(WaitAndAnimate(animDuration));
    }
    
    public IEnumerator WaitAndAnimate(float duration)
    {
        // stick a little bit, so user has a chance to see what happened, then dismiss
        yield return new WaitForSeconds(0.8f);

        // We already provide the spinning animation, just make it dissapear
        GoTweenConfig config = new GoTweenConfig().scale(0);
        config.easeType = GoEaseType.BounceOut;
        config.onCompleteHandler += this.OnAnimationComplete;
        Go.to(transform, duration, config);
    }

    public void OnAnimationComplete(AbstractGoTween tween)
    {
        Deactivate();
    }
}
