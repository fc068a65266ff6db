/*
 * Prepare hides all five stars. AnimateIn then picks a title from the star count and the level
 * style, and reveals the first N stars, each 0.1 s after the one before. The title appears at
 * once, before any star.
 */
using System.Collections;

public class ScoreStars : UnityEngine.MonoBehaviour {
    public tk2dTextMesh txtStarsTitle;
    public UnityEngine.GameObject star_1;
    public UnityEngine.GameObject star_2;
    public UnityEngine.GameObject star_3;
    public UnityEngine.GameObject star_4;
    public UnityEngine.GameObject star_5;

    internal void Prepare(ScorePanel scorePanel) {
		star_1.SetActive(false);
		star_2.SetActive(false);
		star_3.SetActive(false);
		star_4.SetActive(false);
		star_5.SetActive(false);
	}

	internal void AnimateIn(ScorePanel scorePanel){
        string starTitle = string.Empty;

        int stars = scorePanel.totalStars;

		if(BunnyBonker.LevelTemplates.GetCurrentLevel().scorePanelStyle == BunnyBonker.ScorePanelStyle.Pie) {
			// A count outside 1 to 5 leaves the title empty.
			switch (stars) {
				case 1:
					starTitle = "PIE HARDER...";
					break;
				case 2:
					starTitle = "PIE POKER!";
					break;
				case 3:
					starTitle = "PIE POLICE!";
					break;
				case 4:
					starTitle = "PIE PUNISHER!";
					break;
				case 5:
					starTitle = "PERFECT PIE PIRATE!";
					break;
			}
		} else { 
			switch (stars) {
				case 1:
					starTitle = "MEH...";
					break;
				case 2:
					starTitle = "BANANA!";
					break;
				case 3:
					starTitle = "BUNNY HUNTER!";
					break;
				case 4:
					starTitle = "BUNNY EXTERMINATOR!";
					break;
				case 5:
					starTitle = "BUNNY SMASHMAGEDDON!";
					break;
			}
		}

        // Three stars starts star_1 to star_3 at 0.1, 0.2 and 0.3 s; the rest stay hidden from
        // Prepare.
        if (stars>0) {
            StartCoroutine(WaitAndAnimateStar(star_1, 0.1f));
        }
        if (stars > 1) {
            StartCoroutine(WaitAndAnimateStar(star_2, 0.2f));
        }
        if (stars > 2) {
            StartCoroutine(WaitAndAnimateStar(star_3, 0.3f));
        }
        if (stars > 3) {
            StartCoroutine(WaitAndAnimateStar(star_4, 0.4f));
        }
        if (stars > 4) {
            StartCoroutine(WaitAndAnimateStar(star_5, 0.5f));
        }

        txtStarsTitle.text = starTitle;
        txtStarsTitle.Commit();
    }

    /// <summary>
    /// The star is activated before its animation plays, because Prepare hid it.
    /// </summary>
    public IEnumerator WaitAndAnimateStar(UnityEngine.GameObject go, float delay) {
        yield return new UnityEngine.WaitForSeconds(delay);
        go.SetActive(true);
        tk2dSpriteAnimator sprite = go.GetComponent<tk2dSpriteAnimator>();
        sprite.Play();
    }
}
