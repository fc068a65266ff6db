/// <summary>
/// Prepare writes the chapter score after "TOTAL" and the chapter best after "YOUR BEST:", commits
/// each text mesh and hides the stars. AnimateIn then reveals the stars for totalStars.
/// </summary>
public class ScorePanelWin : UnityEngine.MonoBehaviour {
    public tk2dTextMesh chapterScore;
    public tk2dTextMesh chapterBestScore;
    public ScoreStars scoreStars;

    internal void AnimateIn(ScorePanel scorePanel) {
        scoreStars.AnimateIn(scorePanel);
    }

    internal void AnimateOut() {
	}

    internal void Prepare(ScorePanel scorePanel) {
        chapterScore.text = "TOTAL " + scorePanel.chapterScore;
        chapterScore.Commit();
        chapterBestScore.text = "YOUR BEST: "+scorePanel.chapterBest;
        chapterBestScore.Commit();
        scoreStars.Prepare(scorePanel);
    }
}
