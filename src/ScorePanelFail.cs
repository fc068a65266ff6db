/// <summary>
/// Fills the fail sub-panel from ScorePanel's snapshot: the chapter score, the chapter best after
/// "BEST: ", and a level sprite named "score_" plus the level number. Commit applies the text
/// changes.
/// </summary>
public class ScorePanelFail : UnityEngine.MonoBehaviour {
    public tk2dSprite levelNumber;
    public tk2dTextMesh chapterScore;
    public tk2dTextMesh chapterBestScore;

    internal void AnimateIn() {
    }

    internal void AnimateOut() {
    }

    internal void Prepare(ScorePanel scorePanel) {
        chapterScore.text = scorePanel.chapterScore.ToString();
        chapterScore.Commit();
        chapterBestScore.text = "BEST: " + scorePanel.chapterBest.ToString();
        chapterBestScore.Commit();
        levelNumber.SetSprite("score_" + scorePanel.currentLevel.ToString());
    }
}
