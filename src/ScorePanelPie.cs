/// <summary>
/// Passes Prepare and AnimateIn to its ScoreStars, which hides the stars and then reveals them;
/// AnimateOut does nothing.
/// </summary>
public class ScorePanelPie : UnityEngine.MonoBehaviour {
    public ScoreStars scoreStars;

    internal void Prepare(ScorePanel scorePanel) {
        scoreStars.Prepare(scorePanel);
    }

    internal void AnimateIn(ScorePanel scorePanel) {
        scoreStars.AnimateIn(scorePanel);
    }

    internal void AnimateOut() {

    }
}
