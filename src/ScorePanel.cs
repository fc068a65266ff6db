/*
 * Runs the end-of-level score screen. Enter binds the three buttons to GameLoop and Exit unbinds
 * them; canClick makes the first click the only one until the next Enter. UpdateScores takes a
 * snapshot of ScoreManager's values, picks the panel type and star count, and starts a save. It
 * then shows and fills the matching sub-panel, and after 0.7 s plays the in-animations. Sub-panels
 * read this instance's fields, so the snapshot has to come before their Prepare and AnimateIn.
 */
using System.Collections;

public class ScorePanel : UnityEngine.MonoBehaviour {

    public tk2dUIItem uiMainMenu;
    public tk2dUIItem uiRetry;
    public tk2dUIItem uiNextLevel;
    public tk2dUIItem hitZone;

    public UnityEngine.GameObject buttonMenu;
    public UnityEngine.GameObject buttonRetry;
    public UnityEngine.GameObject buttonNextLevel;
    public UnityEngine.GameObject scorePanelRoot;

    public ScorePanelWin panelWin;
    public ScorePanelFail panelFail;
    public ScorePanelComplete panelComplete;
    public ScorePanelPie panelPie;
    public ScoreBox scoreBox;
    public ScoreMedal medal;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static ScorePanel Instance;
    public tk2dSlicedSprite frameSprite;
    public UnityEngine.Texture frameDefault;
    public UnityEngine.Texture framePie;

    GameLoop gameLoop;
    /// <summary>
    /// Cleared on the first click, so a second tap before the screen changes cannot start another
    /// GameLoop action.
    /// </summary>
    bool canClick;

    internal int levelScore;
    internal int levelObjective;
    internal int levelBest;
    internal int chapterScore;
    internal int chapterBest;
    internal int currentLevel;
    internal int bestLevel;
    internal int totalStars;

    internal bool showNextLevel;
    internal bool showRetry;
    internal bool showMenu;

    internal BunnyBonker.ScorePanelType scorePanel;

    private void Awake() {
        Instance = this;
    }

    void Start () {
	
	}

    /// <summary>
    /// Handlers are added with += on each call, so every Enter needs a matching Exit.
    /// </summary>
    internal void Enter(GameLoop gameLoop) {
        this.gameLoop = gameLoop;
        EnableClicks();
        uiRetry.OnClick += NewGame;
        uiNextLevel.OnClick += NextLevel;
        uiMainMenu.OnClick += MainMenu;
    }

    internal void Exit() {
        DisableClick();
        uiRetry.OnClick -= NewGame;
        uiNextLevel.OnClick -= NextLevel;
        uiMainMenu.OnClick -= MainMenu;
    }

    /// <summary>
    /// The retry button is bound here, so a retry goes through GameLoop.NewGame.
    /// </summary>
    void NewGame() {
        if (!canClick) {
            return;
        }
        DisableClick();
        gameLoop.NewGame();
    }

    void NextLevel() {
        if (!canClick) {
            return;
        }
        DisableClick();
        gameLoop.NextLevel();
    }

    void MainMenu() {
        if (!canClick) {
            return;
        }
        DisableClick();
        gameLoop.MainMenu();
    }

    void EnableClicks() {
        canClick = true;
    }

    void DisableClick() {
        canClick = false;
    }

    /// <summary>
    /// DisplayScores and the animations depend on fields that CalculateScore sets, so the order
    /// here matters.
    /// </summary>
    internal void UpdateScores() {
        CalculateScore();
        DisplayScores();
        StartCoroutine(WaitAndAnimate());
    }

    /// <summary>
    /// This wait of 0.4 s is chained with the 0.3 s wait below, so the scores animate 0.7 s after
    /// UpdateScores.
    /// </summary>
    public IEnumerator WaitAndAnimate() {
        yield return new UnityEngine.WaitForSeconds(0.4f);
        AnimateScoreIn();
    }

    void AnimateScoreIn() {
        StartCoroutine(WaitAndDisplayScores());
    }

    public IEnumerator WaitAndDisplayScores() {
        yield return new UnityEngine.WaitForSeconds(0.3f);
        AnimateScores();
    }

    void CalculateScore() {
        this.levelScore = BunnyBonker.ScoreManager.Instance.GetLevelScore();
        this.levelObjective = BunnyBonker.ScoreManager.Instance.GetScoreObjective();
        // The bests are read before SaveScores runs at the end, so the panel shows the bests
        // stored before this level.
        this.levelBest = BunnyBonker.ScoreManager.Instance.GetBestLevelScore();
        this.chapterScore = BunnyBonker.ScoreManager.Instance.GetChapterScore();
        this.chapterBest = BunnyBonker.ScoreManager.Instance.GetBestChapterScore();
        this.currentLevel = BunnyBonker.WaveManager.currentLevelNumber;
        this.bestLevel = BunnyBonker.ScoreManager.Instance.GetBestChapterLevel();
        
		// A Pie-style level always gets the Pie panel. Otherwise the panel is a win when the score
		// reaches the objective, and Complete when the level number reaches the template's
		// numberOfLevels: level 10 of 10 is Complete, level 9 of 10 is Win.
		if(BunnyBonker.LevelTemplates.GetCurrentLevel().scorePanelStyle == BunnyBonker.ScorePanelStyle.Pie) {
			scorePanel = BunnyBonker.ScorePanelType.Pie;
		}
		else if (levelScore>=levelObjective) {
			if (BunnyBonker.WaveManager.currentLevelNumber >= BunnyBonker.LevelTemplates.GetCurrentLevel().numberOfLevels) {
				scorePanel = BunnyBonker.ScorePanelType.Complete;
			}
			else{
				scorePanel = BunnyBonker.ScorePanelType.Win;
			}
		}else{
			scorePanel = BunnyBonker.ScorePanelType.Fail;
		}

        // Only Win offers Next Level; every other panel offers Retry and Menu.
        switch (scorePanel) {
			case BunnyBonker.ScorePanelType.Win:
				showNextLevel = true;
				showRetry = false;
				showMenu = false;
			    break;
			case BunnyBonker.ScorePanelType.Fail:
                showNextLevel = false;
		        showRetry = true;
                showMenu = true;
                break;
            case BunnyBonker.ScorePanelType.Complete:
                showNextLevel = false;
                showRetry = true;
                showMenu = true;
                break;
			case BunnyBonker.ScorePanelType.Pie:
				showNextLevel = false;
				showRetry = true;
				showMenu = true;
				break;
        }

        

        totalStars = 5;

		float score_1star;
		float score_5stars;
		int score;

		// Pie levels rate the PieSlice captures of the current wave: with 20 spawned, 8 or fewer
		// earns 1 star and 16 or more earns 5. Other levels rate the score against 50% and 200% of
		// the objective, so an objective of 1000 gives 500 and 2000.
		if(scorePanel == BunnyBonker.ScorePanelType.Pie) {
			int payloadSpawned = BunnyBonker.ScoreManager.Instance.GetTotalPayloadSpawned(BunnyBonker.WaveManager.currentLevelName, BunnyBonker.WaveManager.currentWaveNumber, "PieSlice");
			int payloadCaptured = BunnyBonker.ScoreManager.Instance.GetTotalPayloadCaptured(BunnyBonker.WaveManager.currentLevelName, BunnyBonker.WaveManager.currentWaveNumber, "PieSlice");
			score_1star = payloadSpawned * 0.4f;
			score_5stars = payloadSpawned * 0.8f;
			score = payloadCaptured;

			UnityEngine.Debug.Log("payload spawned:"+payloadSpawned);
			UnityEngine.Debug.Log("payload captured:" + payloadCaptured);
		} else {
			score_1star = levelObjective * 0.5f;
			score_5stars = levelObjective * 2f;
			score = levelScore;
		}

		// Between the limits, stars are the ceiling of the ratio times 5. With limits of 500 and
		// 2000, a score of 1100 gives 600/1500 = 0.4, which is 2 stars, and 1401 gives about
		// 3.003, which is 4. When nothing spawned both limits are 0, so a score of 0 gets 1 star.
		if (score <= score_1star) {
			totalStars = 1;
		}else if (score >= score_5stars) {
			totalStars = 5;
		}else{
	        float scoreNormalized = score - score_1star;
		    float objectivePosition = score_5stars - score_1star;
		    float starsRatio = scoreNormalized/objectivePosition;
	        totalStars = UnityEngine.Mathf.CeilToInt( ( starsRatio * 100 ) / 20 );
		}

        // Keeps the count at 1 or more.
        if (totalStars < 1) {
            totalStars = 1;
        }
        BunnyBonker.ScoreManager.Instance.SaveScores();
    }

    

    /// <summary>
    /// Each branch shows exactly one sub-panel, and the medal appears only for Win and Complete.
    /// </summary>
    void DisplayScores() {
        buttonNextLevel.SetActive(showNextLevel);
        buttonRetry.SetActive(showRetry);
        buttonMenu.SetActive(showMenu);
        switch (scorePanel) {
			case BunnyBonker.ScorePanelType.Win:
                medal.gameObject.SetActive(true);
                panelWin.gameObject.SetActive(true);
                panelFail.gameObject.SetActive(false);
                panelComplete.gameObject.SetActive(false);
			    panelPie.gameObject.SetActive(false);
				DisplayScoreWin();
			    break;
			case BunnyBonker.ScorePanelType.Fail:
                medal.gameObject.SetActive(false);
                panelWin.gameObject.SetActive(false);
                panelFail.gameObject.SetActive(true);
                panelComplete.gameObject.SetActive(false);
			    panelPie.gameObject.SetActive(false);
				DisplayScoreFail();
                break;
            case BunnyBonker.ScorePanelType.Complete:
                medal.gameObject.SetActive(true);
                panelWin.gameObject.SetActive(false);
                panelFail.gameObject.SetActive(false);
                panelComplete.gameObject.SetActive(true);
			    panelPie.gameObject.SetActive(false);
				DisplayScoreComplete();
                break;
			case BunnyBonker.ScorePanelType.Pie:
				medal.gameObject.SetActive(false);
				panelWin.gameObject.SetActive(false);
				panelFail.gameObject.SetActive(false);
				panelComplete.gameObject.SetActive(false);
				panelPie.gameObject.SetActive(true);
				DisplayScorePie();
				break;
        }

    }

    /// <summary>
    /// The frame texture's name is used as the sprite name.
    /// </summary>
    void DisplayScoreWin() {
        frameSprite.SetSprite(frameDefault.name);
        scoreBox.UpdateScoreBox(scoreBox.scoreBoxHook_win, BunnyBonker.ScoreTotalType.LevelTotal,this);
        medal.UpdateMedal(medal.medalHook_win, scorePanel,currentLevel);
        panelWin.Prepare(this);
    }

    void DisplayScoreFail() {
        frameSprite.SetSprite(frameDefault.name);
        scoreBox.UpdateScoreBox(scoreBox.scoreBoxHook_fail, BunnyBonker.ScoreTotalType.LevelTotal,this);
        panelFail.Prepare(this);
    }

    void DisplayScoreComplete() {
        frameSprite.SetSprite(frameDefault.name);
        // Complete and Pie show the chapter total in the score box; Win and Fail show the level
        // total.
        scoreBox.UpdateScoreBox(scoreBox.scoreBoxHook_complete, BunnyBonker.ScoreTotalType.ChapterTotal,this);
        medal.UpdateMedal(medal.medalHook_complete, scorePanel, currentLevel);
        panelComplete.Prepare(this);
    }

    void DisplayScorePie() {
        frameSprite.SetSprite(framePie.name);
        scoreBox.UpdateScoreBox(scoreBox.scoreBoxHook_pie, BunnyBonker.ScoreTotalType.ChapterTotal, this);
        panelPie.Prepare(this);
    }

    /// <summary>
    /// The Fail and Complete sub-panels animate without reading the panel's fields.
    /// </summary>
    void AnimateScores() {
        switch (scorePanel) {
			case BunnyBonker.ScorePanelType.Win:
                scoreBox.AnimateIn(this);
                panelWin.AnimateIn(this);
			    break;
			case BunnyBonker.ScorePanelType.Fail:
                scoreBox.AnimateIn(this);
                panelFail.AnimateIn();
                break;
            case BunnyBonker.ScorePanelType.Complete:
                scoreBox.AnimateIn(this);
                panelComplete.AnimateIn();
                break;
			case BunnyBonker.ScorePanelType.Pie:
				scoreBox.AnimateIn(this);
				panelPie.AnimateIn(this);
				break;
        }
    }
}
