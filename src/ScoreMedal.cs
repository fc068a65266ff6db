/// <summary>
/// Reparents the medal under the given hook with a zero local position, so it sits at the hook's
/// origin. It then sets the footers by panel type. Win shows the win footer and a level-number
/// sprite named "score_" plus the level, so level 4 gives "score_4". Complete shows its own footer
/// and hides the number. Fail only reparents.
/// </summary>
public class ScoreMedal : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject medalHook_win;
    public UnityEngine.GameObject medalHook_complete;
    public UnityEngine.GameObject medalFooterWin;
    public UnityEngine.GameObject medalFooterComplete;
    public tk2dSprite sprMedalNumber;

    internal void UpdateMedal(UnityEngine.GameObject hook, BunnyBonker.ScorePanelType scorePanel, int currentLevel) {
        transform.parent = hook.transform;
        transform.localPosition = UnityEngine.Vector3.zero;

        switch (scorePanel) {
            case BunnyBonker.ScorePanelType.Win:
                medalFooterWin.SetActive(true);
                sprMedalNumber.gameObject.SetActive(true);
                sprMedalNumber.SetSprite("score_" + currentLevel.ToString());
                medalFooterComplete.SetActive(false);
                break;
			case BunnyBonker.ScorePanelType.Fail:
				break;
            case BunnyBonker.ScorePanelType.Complete:
                medalFooterWin.SetActive(false);
                sprMedalNumber.gameObject.SetActive(false);
                medalFooterComplete.SetActive(true);
                break;
        }
    }
}
