using UnityEngine;
using BunnyBonker;

/// <summary>
/// The in-game resources CommonLoader and FingerSwipe load by name: the HUD, the boards (level
/// intro, bonk, time is up, score panel), the pause controller, the save settings and the finger
/// trail. Each is a prefab root; the game instantiates it and its Awake binds what is here.
/// Layout: the screen is 800 x 480 with the origin at the lower left. The HUD root sits at the
/// origin and HudManager moves its roots to the anchors; the boards root sits at the screen centre
/// and the board transitions move the panels around their local origin.
/// </summary>
internal static class HudResources
{
	static readonly Color ButtonDown = new Color(0.7f, 0.7f, 0.7f, 1f);

	/// <summary>The game HUD: bottom bar (score, timer, pause), power-up banners, pause menu, the finger swipe.</summary>
	internal static GameObject Hud()
	{
		GameObject root = Build.Root("Hud");
		HudManager hud = Build.Add<HudManager>(root);
		Build.Add<FingerSwipe>(root);

		// Game HUD: top (power-up banners) and bottom bar (score, timer, pause button, bonus notice).
		hud.gameHudRoot = Build.Obj("Hud_GameHud", root);
		hud.gameHudRootTop = Build.Obj("Hud_Top", hud.gameHudRoot);
		hud.gameHudRootBottom = Build.Obj("Hud_Bottom", hud.gameHudRoot);

		// Score corner, moved to the lower-left anchor.
		hud.scoreRoot = Build.Obj("Hud_ScoreRoot", hud.gameHudRootBottom);
		hud.backgroundScore = Build.Sprite(hud.scoreRoot, "Hud_BackgroundScore", "hud_background_score", 90, 30).gameObject;
		hud.scoreText = Build.Text(hud.scoreRoot, "Hud_ScoreText", "SCORE", 30, 42);
		hud.score = Build.Text(hud.scoreRoot, "Hud_Score", "0", 100, 42);
		hud.scoreLine = Build.Add<tk2dSlicedSprite>(Build.Obj("Hud_ScoreLine", hud.scoreRoot, 90, 30));
		hud.scoreLine.SetSprite("hud_line");
		hud.scoreLine.dimensions = new Vector2(160, 4);
		hud.scoreLine2 = Build.Text(hud.scoreRoot, "Hud_ScoreLine2", "", 90, 16);
		hud.miniMedal = Build.Animator(Build.Obj("Hud_MiniMedal", hud.scoreRoot, 180, 32), null,
			new tk2dSpriteAnimationClip("MiniMedal", 20, tk2dSpriteAnimationClip.WrapMode.Once,
				"minimedal_1", "minimedal_2", "minimedal_3", "minimedal_4"),
			new tk2dSpriteAnimationClip("MiniMedal_Reverse", 20, tk2dSpriteAnimationClip.WrapMode.Once,
				"minimedal_4", "minimedal_3", "minimedal_2", "minimedal_1"));
		hud.miniMedal.gameObject.SetActive(false);

		// Timer, moved to the lower-centre anchor; the bonus display sits to its right (x 45 or 58).
		hud.timerRoot = Build.Obj("Hud_TimerRoot", hud.gameHudRootBottom);
		hud.backgroundTimer = Build.Sprite(hud.timerRoot, "Hud_BackgroundTimer", "hud_background_timer", 0, 30).gameObject;
		hud.timer = Build.Text(hud.timerRoot, "Hud_Timer", "0:00", 0, 42);
		hud.sec = Build.Text(hud.timerRoot, "Hud_Sec", "SEC", 0, 16);
		hud.timerBonusRoot = Build.Obj("Hud_TimerBonusRoot", hud.timerRoot, 45, 42);
		hud.timerBonusBackground = Build.Sprite(hud.timerBonusRoot, "Hud_TimerBonusBackground", "hud_background_bonus").gameObject;
		hud.timerBonus = Build.Text(hud.timerBonusRoot, "Hud_TimerBonus", "+0");
		hud.timerBonusSec = Build.Text(hud.timerBonusRoot, "Hud_TimerBonusSec", "SEC", 0, -26);
		hud.timerBonusRoot.SetActive(false);

		// Bonus-time notice above the timer, scaled in and out by ShowBonusTime.
		hud.bonusTimeRoot = Build.Obj("Hud_BonusTime", hud.gameHudRootBottom, 0, 110);
		Build.Sprite(hud.bonusTimeRoot, "Hud_BonusTimeBanner", "hud_bonus_time");
		Build.Text(hud.bonusTimeRoot, "Hud_BonusTimeText", "BONUS TIME!");
		hud.bonusTimeRoot.SetActive(false);

		// Pause button, moved to the lower-right anchor.
		hud.pauseButtonRoot = Build.Obj("Hud_PauseButtonRoot", hud.gameHudRootBottom);
		hud.pause = Build.Button(hud.pauseButtonRoot, "Hud_Pause", null, -40, 40);
		Build.Add<tk2dSprite>(hud.pause.gameObject).SetSprite("hud_pause");
		Graphic(hud.pause, "hud_pause_down");
		Sounds(hud.pause);

		// Power-up banners, at x 400 and hidden 150 above the screen top; shown at the top.
		hud.freezeModeRoot = Build.Obj("Hud_FreezeMode", hud.gameHudRootTop, 400, 630);
		Build.Sprite(hud.freezeModeRoot, "Hud_FreezeBanner", "hud_freeze_banner", 0, -40);
		Build.Text(hud.freezeModeRoot, "Hud_FreezeText", "FREEZE!", 0, -40);
		hud.freezeModeRoot.SetActive(false);
		hud.antiGravityModeRoot = Build.Obj("Hud_AntiGravityMode", hud.gameHudRootTop, 400, 630);
		hud.antiGravityShakeRoot = Build.Obj("Hud_AntiGravityShake", hud.antiGravityModeRoot);
		Build.Sprite(hud.antiGravityShakeRoot, "Hud_Magnet", "hud_magnet", 0, -40);
		Build.Text(hud.antiGravityModeRoot, "Hud_AntiGravityText", "ANTI-GRAVITY!", 0, -80);
		hud.antiGravityModeRoot.SetActive(false);

		// Pause menu, moved to the screen centre; hidden until the game is paused.
		hud.pauseMenuRoot = Build.Obj("Hud_PauseMenu", root);
		// A modal background: its touch zone covers the screen and what sticks out past its edges, in
		// front of every layer of the game.
		tk2dSprite background = Build.Sprite(hud.pauseMenuRoot, "Hud_PauseBackground", "pause_background");
		Build.Add<tk2dUIItem>(background.gameObject);
		Build.Box(background.gameObject, 2400, 1440).size = new Vector3(2400, 1440, 4000);
		Build.Text(hud.pauseMenuRoot, "Hud_PauseTitle", "PAUSED", 0, 120);
		hud.resume = MenuButton(hud.pauseMenuRoot, "Hud_Resume", "RESUME", 60);
		hud.retry = MenuButton(hud.pauseMenuRoot, "Hud_Retry", "RETRY", 0);
		hud.mainMenu = MenuButton(hud.pauseMenuRoot, "Hud_MainMenu", "MAIN MENU", -60);
		hud.sound = Build.Button(hud.pauseMenuRoot, "Hud_Sound", null, 150, -120);
		RegisterSoundIcon icon = Build.Add<RegisterSoundIcon>(hud.sound.gameObject);
		icon.sprite = Build.Add<tk2dSprite>(hud.sound.gameObject);
		icon.sprite.SetSprite("icon_sound_on");
		Sounds(hud.sound);
		hud.pauseMenuRoot.SetActive(false);

		return root;
	}

	/// <summary>The boards: level intro (wave), bonk, time is up and the score panel.</summary>
	internal static GameObject Boards()
	{
		GameObject root = Build.Root("Boards");
		root.transform.position = new Vector3(400, 240, 0);
		BoardsManager boards = Build.Add<BoardsManager>(root);

		// Level intro: "LEVEL N", "N POINTS!"; a tap anywhere skips it.
		boards.wave = Build.Obj("Board_Wave", root);
		boards.wavePanel = Build.Add<WavePanel>(boards.wave);
		Build.Sprite(boards.wave, "Wave_Background", "board_wave");
		boards.wavePanel.textLevel = Build.Text(boards.wave, "Wave_TextLevel", "", 0, 40);
		boards.wavePanel.textObjective = Build.Text(boards.wave, "Wave_TextObjective", "", 0, -20);
		boards.wavePanel.skip = Build.Button(boards.wave, "Wave_Skip");

		// Bonk board, shown between the intro and the wave.
		boards.bonk = Build.Obj("Board_Bonk", root);
		boards.bonkPanel = Build.Add<BonkPanel>(boards.bonk);
		Build.Sprite(boards.bonk, "Bonk_Background", "board_bonk");
		Build.Text(boards.bonk, "Bonk_Text", "BONK!");
		boards.bonkPanel.skip = Build.Button(boards.bonk, "Bonk_Skip");

		// Time is up.
		boards.timeIsUp = Build.Obj("Board_TimeIsUp", root);
		Build.Sprite(boards.timeIsUp, "TimeIsUp_Background", "board_time_is_up");
		Build.Text(boards.timeIsUp, "TimeIsUp_Text", "TIME IS UP!");
		boards.timeIsUpHitZone = Build.Button(boards.timeIsUp, "TimeIsUp_Skip");

		boards.score = Build.Obj("Board_Score", root);
		boards.scorePanel = ScorePanel(boards.score);
		return root;
	}

	/// <summary>
	/// The score panel on the score board's own object (the board shows and hides that object).
	/// The score box and the medal hooks sit on the panel itself, so whichever sub-panel is shown,
	/// the box and medal reparented onto a hook stay visible.
	/// </summary>
	static ScorePanel ScorePanel(GameObject go)
	{
		ScorePanel panel = Build.Add<ScorePanel>(go);
		panel.scorePanelRoot = go;
		panel.frameSprite = Build.Add<tk2dSlicedSprite>(Build.Obj("Score_Frame", go));
		panel.frameSprite.SetSprite("score_frame");
		panel.frameSprite.dimensions = new Vector2(420, 400);
		panel.frameDefault = Build.Asset<Texture>("score_frame");
		panel.framePie = Build.Asset<Texture>("score_frame_pie");
		panel.hitZone = Build.Button(go, "Score_HitZone");

		// Hooks: where the score box and the medal go for each panel type.
		GameObject boxWin = Build.Obj("Score_BoxHook_Win", go, 0, 20);
		GameObject boxFail = Build.Obj("Score_BoxHook_Fail", go, 0, 40);
		GameObject boxComplete = Build.Obj("Score_BoxHook_Complete", go, 0, 20);
		GameObject boxPie = Build.Obj("Score_BoxHook_Pie", go, 0, 20);
		GameObject medalWin = Build.Obj("Score_MedalHook_Win", go, 150, 130);
		GameObject medalComplete = Build.Obj("Score_MedalHook_Complete", go, 0, 130);

		// Score box: "SCORE", the counted score, the objective or best score, the new-best badge.
		ScoreBox box = Build.Add<ScoreBox>(Build.Obj("Score_Box", boxWin));
		box.scoreBoxHook_win = boxWin;
		box.scoreBoxHook_fail = boxFail;
		box.scoreBoxHook_complete = boxComplete;
		box.scoreBoxHook_pie = boxPie;
		box.background = Build.Add<tk2dSlicedSprite>(Build.Obj("ScoreBox_Background", box.gameObject));
		box.background.SetSprite("score_box");
		box.background.dimensions = new Vector2(267, 144);
		box.txtScore = Build.Text(box.gameObject, "ScoreBox_Score", "SCORE", -90, 20);
		box.txtLine1 = Build.Text(box.gameObject, "ScoreBox_Line1", "0", 90, 20);
		box.txtLine2 = Build.Text(box.gameObject, "ScoreBox_Line2", "", 0, -20);
		box.newBestScore = Build.Text(box.gameObject, "ScoreBox_NewBest", "NEW BEST!", 100, 60).gameObject;
		box.newBestScore.SetActive(false);
		panel.scoreBox = box;

		// Medal: its footer for a won level (with the level number) or a completed chapter.
		ScoreMedal medal = Build.Add<ScoreMedal>(Build.Obj("Score_Medal", medalWin));
		Build.Add<tk2dSprite>(medal.gameObject).SetSprite("medal");
		medal.medalHook_win = medalWin;
		medal.medalHook_complete = medalComplete;
		medal.medalFooterWin = Build.Sprite(medal.gameObject, "Medal_FooterWin", "medal_footer_win", 0, -40).gameObject;
		medal.medalFooterComplete = Build.Sprite(medal.gameObject, "Medal_FooterComplete", "medal_footer_complete", 0, -40).gameObject;
		medal.sprMedalNumber = Build.Sprite(medal.gameObject, "Medal_Number", "score_1", 0, 0);
		panel.medal = medal;

		// Won level: chapter total, chapter best, the stars and their title.
		panel.panelWin = Build.Add<ScorePanelWin>(Build.Obj("Score_PanelWin", go));
		panel.panelWin.chapterScore = Build.Text(panel.panelWin.gameObject, "Win_ChapterScore", "", 0, -80);
		panel.panelWin.chapterBestScore = Build.Text(panel.panelWin.gameObject, "Win_ChapterBestScore", "", 0, -105);
		panel.panelWin.scoreStars = Stars(panel.panelWin.gameObject, "Win");

		// Failed level: the level number, chapter total and chapter best.
		panel.panelFail = Build.Add<ScorePanelFail>(Build.Obj("Score_PanelFail", go));
		panel.panelFail.levelNumber = Build.Sprite(panel.panelFail.gameObject, "Fail_LevelNumber", "score_1", 0, 140);
		panel.panelFail.chapterScore = Build.Text(panel.panelFail.gameObject, "Fail_ChapterScore", "", 0, -80);
		panel.panelFail.chapterBestScore = Build.Text(panel.panelFail.gameObject, "Fail_ChapterBestScore", "", 0, -105);

		// Completed chapter: five stars, each played by its animator.
		panel.panelComplete = Build.Add<ScorePanelComplete>(Build.Obj("Score_PanelComplete", go, 0, -90));
		GameObject complete = panel.panelComplete.gameObject;
		panel.panelComplete.star_1 = Star(complete, "Complete_Star1", -120);
		panel.panelComplete.star_2 = Star(complete, "Complete_Star2", -60);
		panel.panelComplete.star_3 = Star(complete, "Complete_Star3", 0);
		panel.panelComplete.star_4 = Star(complete, "Complete_Star4", 60);
		panel.panelComplete.star_5 = Star(complete, "Complete_Star5", 120);

		// Pie Attack: the stars for slices caught.
		panel.panelPie = Build.Add<ScorePanelPie>(Build.Obj("Score_PanelPie", go));
		panel.panelPie.scoreStars = Stars(panel.panelPie.gameObject, "Pie");

		// Buttons: each object is both the shown/hidden button and its UI item.
		panel.uiMainMenu = ScoreButton(go, "Score_MainMenu", "MAIN MENU", -130);
		panel.uiRetry = ScoreButton(go, "Score_Retry", "RETRY", 0);
		panel.uiNextLevel = ScoreButton(go, "Score_NextLevel", "NEXT LEVEL", 130);
		panel.buttonMenu = panel.uiMainMenu.gameObject;
		panel.buttonRetry = panel.uiRetry.gameObject;
		panel.buttonNextLevel = panel.uiNextLevel.gameObject;
		return panel;
	}

	/// <summary>Five stars and their title, above the score box.</summary>
	static ScoreStars Stars(GameObject parent, string prefix)
	{
		ScoreStars stars = Build.Add<ScoreStars>(Build.Obj(prefix + "_Stars", parent, 0, 110));
		stars.txtStarsTitle = Build.Text(stars.gameObject, prefix + "_StarsTitle", "", 0, -40);
		stars.star_1 = Star(stars.gameObject, prefix + "_Star1", -120);
		stars.star_2 = Star(stars.gameObject, prefix + "_Star2", -60);
		stars.star_3 = Star(stars.gameObject, prefix + "_Star3", 0);
		stars.star_4 = Star(stars.gameObject, prefix + "_Star4", 60);
		stars.star_5 = Star(stars.gameObject, prefix + "_Star5", 120);
		return stars;
	}

	/// <summary>A star sprite whose animator's default clip pops it in.</summary>
	static GameObject Star(GameObject parent, string name, float x)
	{
		return Build.Animator(Build.Obj(name, parent, x), null,
			new tk2dSpriteAnimationClip("StarIn", 20, tk2dSpriteAnimationClip.WrapMode.Once,
				"star_1", "star_2", "star_3")).gameObject;
	}

	/// <summary>A pause-menu button: its label turns gold while pressed; it clicks.</summary>
	static tk2dUIItem MenuButton(GameObject parent, string name, string label, float y)
	{
		tk2dUIItem item = Build.Button(parent, name, null, 0, y);
		tk2dTextMesh text = Build.Add<tk2dTextMesh>(item.gameObject);
		text.text = label;
		UITextGradient gradient = Build.Add<UITextGradient>(item.gameObject);
		gradient.uiItem = item;
		gradient.downButtonGradient = TextureGradient.Gold;
		Sounds(item);
		return item;
	}

	/// <summary>A score-panel button: a label, a background tinted while pressed, a click sound.</summary>
	static tk2dUIItem ScoreButton(GameObject parent, string name, string label, float x)
	{
		tk2dUIItem item = Build.Button(parent, name, null, x, -160);
		Build.Add<tk2dTextMesh>(item.gameObject).text = label;
		UISpriteTint tint = Build.Add<UISpriteTint>(item.gameObject);
		tint.uiItem = item;
		tint.sprite = Build.Sprite(item.gameObject, name + "_Background", "button_background");
		tint.downButtonColor = ButtonDown;
		tint.upButtonColor = Color.white;
		Sounds(item);
		return item;
	}

	/// <summary>Swaps the item's sprite while pressed; an empty name puts the first sprite back.</summary>
	static void Graphic(tk2dUIItem item, string downSprite)
	{
		UIGraphic graphic = Build.Add<UIGraphic>(item.gameObject);
		graphic.uiItem = item;
		graphic.downButtonGraphic = downSprite;
		graphic.upButtonGraphic = "";
		graphic.clickButtonGraphic = "";
		graphic.releaseButtonGraphic = "";
	}

	/// <summary>The interface click sound when the item is clicked.</summary>
	static void Sounds(tk2dUIItem item)
	{
		UISoundItems sounds = Build.Add<UISoundItems>(item.gameObject);
		sounds.uiItem = item;
		sounds.clickButtonSound = SoundNames.InterfaceClick;
	}

	/// <summary>Carries the pause flag HudManager sets and clears.</summary>
	internal static GameObject PauseController()
	{
		GameObject root = Build.Root("PauseController");
		Build.Add<WelnoVan.PauseController>(root);
		return root;
	}

	/// <summary>A plain object: nothing in the game reads its content.</summary>
	internal static GameObject EasySaveSettings()
	{
		return Build.Root("EasySaveSettings");
	}

	/// <summary>The finger trail FingerSwipe creates and moves; it only needs a transform.</summary>
	internal static GameObject Trail()
	{
		return Build.Root("Trail");
	}
}
