/*
 * Plays all five star animations, staggered 0.1 s apart, whatever totalStars is. Prepare and
 * AnimateOut do nothing.
 */
using System.Collections;

public class ScorePanelComplete : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject star_1;
    public UnityEngine.GameObject star_2;
    public UnityEngine.GameObject star_3;
    public UnityEngine.GameObject star_4;
    public UnityEngine.GameObject star_5;

    internal void AnimateOut() {

    }

    internal void Prepare(ScorePanel scorePanel) {

    }

    internal void AnimateIn() {
		StartCoroutine(WaitAndAnimateStar(star_1, 0.1f));
		StartCoroutine(WaitAndAnimateStar(star_2, 0.2f));
		StartCoroutine(WaitAndAnimateStar(star_3, 0.3f));
		StartCoroutine(WaitAndAnimateStar(star_4, 0.4f));
		StartCoroutine(WaitAndAnimateStar(star_5, 0.5f));
	}

	/// <summary>
	/// The star is not activated here, so it must already be active, and it must carry a
	/// tk2dSpriteAnimator.
	/// </summary>
	public IEnumerator WaitAndAnimateStar(UnityEngine.GameObject go, float delay) {
        yield return new UnityEngine.WaitForSeconds(delay);
        tk2dSpriteAnimator sprite = go.GetComponent<tk2dSpriteAnimator>();
        sprite.Play();
    }
}
