/*
 * Drives the in-game HUD: it tweens the bottom bar between a shown and a hidden position, slides
 * power-up banners in from above the screen, writes timer and score text, and runs the pause
 * panel's buttons. Awake anchors the panels and records those positions, so it must run before any
 * show or hide call, and it also subscribes to score notifications. Per-level settings read from
 * LevelTemplates choose colors, backgrounds, info text and magnet positions. Pause and resume
 * switch Time.timeScale, the shared pause controller and a notification together so other
 * listeners follow.
 */
using UnityEngine;
using System.Collections;
using BunnyBonker;
using GarsaLio;

/// CONTROLS HUD DISPLAYED DURING A GAME. DIFFERENT FROM THE HUD USED ON THE MAIN MENU

public class HudManager : MonoBehaviour 
{ 
	public tk2dUIItem sound;
	public tk2dUIItem mainMenu;
	public tk2dUIItem resume;
	public tk2dUIItem pause;
	public tk2dUIItem retry;
	
	public tk2dTextMesh timer;
	public tk2dTextMesh sec;
	public tk2dTextMesh timerBonus;
	public tk2dTextMesh timerBonusSec;
	public tk2dTextMesh score;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh scoreLine2;
	public tk2dSlicedSprite scoreLine;
	public tk2dSpriteAnimator miniMedal;
	
	public GameObject pauseMenuRoot;
	public GameObject gameHudRoot;
	public GameObject gameHudRootTop;
	public GameObject gameHudRootBottom;
	public GameObject scoreRoot;
	public GameObject timerRoot;
	public GameObject timerBonusRoot;
	public GameObject timerBonusBackground;
	public GameObject pauseButtonRoot;
	public GameObject freezeModeRoot;
	public GameObject antiGravityModeRoot;
	public GameObject antiGravityShakeRoot;
	public GameObject backgroundTimer;
	public GameObject backgroundScore;
	public GameObject bonusTimeRoot;
	
	/// <summary>
	/// Set in Awake to the most recently awakened instance; other code reaches the HUD through it.
	/// </summary>
	public static HudManager Instance;
	
	/// <summary>
	/// hudUp is the anchored bottom-bar position and hudDown is 150 units below it; show and hide
	/// tween between the two.
	/// </summary>
	private Vector3 hudDown;
	private Vector3 hudUp;
	
	/// <summary>
	/// powerUpModeDown sits at the screen top and powerUpModeUp is 150 units above it, so hidden
	/// banners rest off-screen.
	/// </summary>
	private Vector3 powerUpModeDown;
	private Vector3 powerUpModeUp;
	
	/// <summary>
	/// Lets repeated ShowGameHud or HideGameHud calls return early instead of restarting the tween.
	/// </summary>
	private bool visible = false;
	
	private Notification notificationPause;
	private Notification notificationResume;
	/// <summary>
	/// Makes the medal play forward once when the objective is reached and in reverse only after a
	/// forward play.
	/// </summary>
	private bool medalIsVisible;
		
	private Color colorBeige = new Color(0.9f, 0.84f, 0.78f, 1.0f);
	private Color darkBlue = new Color(0.16f, 0.074f, 0.26f, 1.0f);
	
	void Awake ()
	{
		Instance = this;
		
		pauseMenuRoot.SetActive(false);
		HelperPosition.MoveToAnchor(pauseMenuRoot, Anchor.MiddleCenter);
		HelperPosition.MoveToAnchor(gameHudRootBottom, Anchor.LowerCenter);
		HelperPosition.MoveToAnchor(scoreRoot, Anchor.LowerLeft);	
		HelperPosition.MoveToAnchor(timerRoot, Anchor.LowerCenter);
		HelperPosition.MoveToAnchor(pauseButtonRoot, Anchor.LowerRight);
		
		// Captured after MoveToAnchor so both positions follow the anchored layout; the bar then
		// starts in the hidden position.
		hudDown = new Vector3(gameHudRootBottom.transform.position.x, gameHudRootBottom.transform.position.y - 150, gameHudRootBottom.transform.position.z); 
		hudUp = new Vector3(gameHudRootBottom.transform.position.x, gameHudRootBottom.transform.position.y, gameHudRootBottom.transform.position.z);
	
		powerUpModeDown = new Vector3(freezeModeRoot.transform.position.x, ScreenLayout.GetScreenTop(), freezeModeRoot.transform.position.z); 
		powerUpModeUp = new Vector3(freezeModeRoot.transform.position.x, ScreenLayout.GetScreenTop() + 150, freezeModeRoot.transform.position.z); 

		gameHudRootBottom.transform.position = hudDown;
				
		NotificationCenter.defaultCenter.addListener(OnReceiveNotificationScoreUpdate, NotificationType.OnScoreUpdate);
		notificationPause = new Notification(NotificationType.OnPauseGame, 0);
		notificationResume = new Notification(NotificationType.OnResumeGame, 0);
	}
	

	internal void OnTimerBonusUpdate(float newTime)
	{
		if(newTime > 0)
		{
			timerBonusRoot.SetActive(true);
			timerBonus.text = "+" + newTime.ToString();
			timerBonus.Commit();
	
			float newPositionX;
			
			// Two-digit bonuses shift the label right: 12 sets x to 58, while 7 sets it to 45.
			if(newTime > 9)
				newPositionX = 58;
			else
				newPositionX = 45;
			
			Vector3 newPosition = timerBonusRoot.transform.localPosition;
			newPosition.x = newPositionX;
			timerBonusRoot.transform.localPosition = newPosition;
		}
		else
			timerBonusRoot.SetActive(false);
	}
	
	internal void OnTimerUpdate(float newTime)
	{
		string timeText = "0:";
		
		// Pads single values, so 7 gives "0:07" and 42 gives "0:42"; the float is printed with
		// ToString, so 7.5 gives "0:07.5".
		if(newTime < 10)
			timeText += "0";
		
		timer.text = timeText + newTime.ToString();
		timer.Commit();
	}
	
	private void OnReceiveNotificationScoreUpdate(Notification note)
	{
		// The payload is unboxed as an int, so score notifications must carry an int total.
		int newTotal = (int) note.userInfo;
		
		score.text = newTotal.ToString();
		
		// Levels whose score panel style is Pie skip the objective check and the medal.
		if(LevelTemplates.GetCurrentLevel().scorePanelStyle != ScorePanelStyle.Pie)
		{
			if(newTotal >= BunnyBonker.ScoreManager.Instance.GetScoreObjective())
			{
				score.textureGradient = 2;
					
				if(!medalIsVisible)
				{
					miniMedal.gameObject.SetActive(true);
					miniMedal.Play("MiniMedal");
					medalIsVisible = true;	
				}
			}
			else
			{
				score.textureGradient = 2;
				
				if(medalIsVisible)
				{
					miniMedal.Play("MiniMedal_Reverse");
					medalIsVisible = false;
				}
			}
		}
		

		score.Commit();
	}
	
	
	
	
	/// <summary>
	/// Resets the score to 0 and shows the wave length as timer text before sliding the bar up over
	/// 0.5 seconds.
	/// </summary>
	public void ShowGameHud(float waveLenght)
	{
		if(visible)
			return;
		
		visible = true;
		
		score.text = "0";
		score.Commit();
		timer.text  = waveLenght.ToString();
		timer.Commit();
		
		GoTweenConfig config = new GoTweenConfig().position(hudUp, false);
		config.easeType = GoEaseType.QuadOut;
				
		Go.to(gameHudRootBottom.transform, 0.5f, config);
	}
	
	public void HideGameHud()
	{	
		if(!visible)
			return;
		
		visible = false;
		
		GoTweenConfig config = new GoTweenConfig().position(hudDown, false);
        config.easeType = GoEaseType.QuadIn;
		
		Go.to(gameHudRootBottom.transform, 0.5f, config);		
	} 
	
	/// <summary>
	/// Snaps every panel to its hidden state without tweens and clears visible, so the next
	/// ShowGameHud animates again.
	/// </summary>
	public void HideGameHudNoAnim()
	{
		gameHudRootBottom.transform.position = hudDown;
		
		freezeModeRoot.transform.position = this.powerUpModeUp;
		freezeModeRoot.SetActive(false);
		
		antiGravityModeRoot.transform.position = this.powerUpModeUp;
		antiGravityModeRoot.SetActive(false);
		
		bonusTimeRoot.SetActive(false);
		
		visible = false;
	} 
	
	
	public void ShowFreezeMode()
	{
		ShowPowerUpMode(freezeModeRoot, powerUpModeDown);
	}
	
	public void HideFreezeMode()
	{
		HidePowerUpMode(freezeModeRoot);
	}
	
	public void ShowAntiGravityMode()
	{
		// The anti-gravity banner moves to the magnet root instead of the screen top, then its
		// shake child is animated.
		ShowPowerUpMode(antiGravityModeRoot, GetMagnetRoot());
		
		HelperAnimate.AnimShocked(antiGravityShakeRoot, 1.0f, 2.0f, 2f, 3f, 1);
	}
	
	/// <summary>
	/// With gravity on, the screen-top position is used; otherwise y becomes 115 above the screen's
	/// vertical center.
	/// </summary>
	internal Vector3 GetMagnetRoot()
	{	
		if(LevelTemplates.GetCurrentLevel().useGravity)
			return powerUpModeDown;
		else
		{
			Vector3 temp = powerUpModeDown;
			temp.y = ScreenLayout.GetScreenYcenter() + 115;
			return temp;
		}		
	}
	
	/// <summary>
	/// Same rule as GetMagnetRoot, but 30 above the center.
	/// </summary>
	internal Vector3 GetMagnetTip()
	{	
		if(LevelTemplates.GetCurrentLevel().useGravity)
			return powerUpModeDown;
		else
		{
			Vector3 temp = powerUpModeDown;
			temp.y = ScreenLayout.GetScreenYcenter() + 30;
			return temp;
		}		
	}
	
	public void HideAntiGravityMode()
	{
		HidePowerUpMode(antiGravityModeRoot);
	}
	
	void OnHideFreezeComplete(AbstractGoTween tween)
	{
	}
	
	public void ShowPowerUpMode(GameObject go, Vector3 moveTo)
	{
		// Tweens already running on the banner are killed first, so a show that follows a quick
		// hide is not overridden by the hiding tween.
		Go.killAllTweensWithTarget(go.transform);
		
		go.SetActive(true);
		
		GoTweenConfig config = new GoTweenConfig().position(moveTo, false);
		config.easeType = GoEaseType.QuadOut;
		
		Go.to(go.transform, 0.15f, config);	
	}
	
	public void HidePowerUpMode(GameObject go)
	{
		// Kills any show tween and slides the banner back above the screen; the object is left
		// active.
		Go.killAllTweensWithTarget(go.transform);
		
		GoTweenConfig config = new GoTweenConfig().position(powerUpModeUp, false);
		config.easeType = GoEaseType.QuadIn;
		config.onCompleteHandler += OnHideFreezeComplete;

		Go.to(go.transform, 0.15f, config);	
	}
	
	public void ShowBonusTime()
	{	
		bonusTimeRoot.SetActive(true);
		
		HelperSound.PlaySound(SoundNames.Yay);				
		HelperAnimate.Instance.ScaleIn(bonusTimeRoot);
		// WaitForSeconds uses scaled time, so while the game is paused with timeScale 0 the hide
		// is delayed.
		StartCoroutine(WaitAndHideBonus());
	}
	
	public IEnumerator WaitAndHideBonus()
	{
		yield return new WaitForSeconds(1.0f);
		HelperAnimate.Instance.ScaleOut(bonusTimeRoot);
	}
  
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a disabled HUD ignores clicks;
	/// unassigned buttons are skipped.
	/// </summary>
	public void OnEnable () 
	{ 
		if(sound != null)
			sound.OnClick += Sound; 
		
		if(mainMenu != null)
			mainMenu.OnClick += MainMenu; 
		
		if(resume != null)
			resume.OnClick += Resume; 
		
		if(pause != null)
			pause.OnClick += Pause; 
		
		if(retry != null)
			retry.OnClick += Retry;
	}
	
	void OnDisable () 
	{ 
		if(sound != null)
			sound.OnClick -= Sound; 
		
		if(mainMenu != null)
			mainMenu.OnClick -= MainMenu; 
		
		if(resume != null)
			resume.OnClick -= Resume; 
		
		if(pause != null)
			pause.OnClick -= Pause; 
		
		if(retry != null)
			retry.OnClick -= Retry;		
	}
	
	void Sound()
	{
		SoundManager.Instance.ToggleSound();
	}
	
	void MainMenu()
	{
		// Resumes first so time scale, music and the pause flag are restored, then hides the bar
		// and returns to the menu if a MenuManager exists.
		Resume();
		HideGameHud();
		
		if(MenuManager.Instance != null)
			MenuManager.Instance.ToMenu();
	}
	
	void Resume()
	{
		GameStatic.ResumeGame();
						
		pauseMenuRoot.SetActive(false);
		Time.timeScale = 1;
		CommonLoader.pause_controller.activatePause = false;
		
    	NotificationCenter.defaultCenter.postNotification(notificationResume);
		
		SoundManager.Instance.MusicOn();
	}
	
	void Pause()
	{
		// The pause button toggles: if the game is already paused, it resumes instead.
		if(GameStatic.IsPaused())
		{
			Resume();
		}
		else
		{
			GameStatic.PauseGame();
			
			pauseMenuRoot.SetActive(true);
			// A time scale of 0 freezes scaled time for physics and timed waits until Resume sets
			// it back to 1.
			Time.timeScale = 0;
			
			CommonLoader.pause_controller.activatePause = true;
			NotificationCenter.defaultCenter.postNotification(notificationPause);

			SoundManager.Instance.MusicOff();

		}
	}
	
	void Retry()
	{
		// Resume runs first so the new game starts with time running and the pause panel closed.
		Resume();
		GameLoop currentGame = GameStatic.GetCurrentGameLoop();		
		currentGame.NewGame();
		
		miniMedal.gameObject.SetActive(false);
	}
	

	internal void UpdateInfoBox()
	{
		// Other info box types leave the second score line unchanged.
		switch(LevelTemplates.GetCurrentLevel().infoBox)
		{
			case InfoBoxType.Objective:
				UpdateObjective();
				break;
			case InfoBoxType.BestScore:
				UpdateBestScore();
				break;	
		}		
	}
	
	private void UpdateObjective()
	{
		int objective = ScoreManager.Instance.GetScoreObjective();

		scoreLine2.text = "OBJECTIVE: " + objective;
		scoreLine2.Commit();
	}
		
	internal void UpdateBestScore()
	{
		int bestScore = ScoreManager.Instance.GetBestLevelScore();
		
		if(bestScore > 0)
			scoreLine2.text = "BEST SCORE: " + bestScore;
		else
			scoreLine2.text = "BEST SCORE: 0";
		
		scoreLine2.Commit();
	}
	
	internal void UpdateHudLook()
	{ 
		// Gradient indices 0 and 15 give the beige and dark blue text looks; each mesh is
		// committed below so the change is shown.
		switch(LevelTemplates.GetCurrentLevel().fontColor)
		{
			case HudColors.Beige:
				sec.textureGradient = 0;
				scoreText.textureGradient = 0;
				scoreLine2.textureGradient = 0;
				timerBonus.textureGradient = 0;
				timerBonusSec.textureGradient = 0;
				break;
			case HudColors.DarkBlue:
				sec.textureGradient = 15;
				scoreText.textureGradient = 15;
				scoreLine2.textureGradient = 15;
				timerBonus.textureGradient = 15;
				timerBonusSec.textureGradient = 15;
				break;
		}
		
		sec.Commit();
		scoreText.Commit();
		scoreLine2.Commit();
		timerBonus.Commit();
		timerBonusSec.Commit();
		
		if(LevelTemplates.GetCurrentLevel().useBackground)
		{
			backgroundTimer.SetActive(true);
			backgroundScore.SetActive(true);
			timerBonusBackground.SetActive(true);
		}
		else
		{
			backgroundTimer.SetActive(false);
			backgroundScore.SetActive(false);
			timerBonusBackground.SetActive(false);
		}
			
		switch(LevelTemplates.GetCurrentLevel().hudColor)
		{
			case HudColors.Beige:
				scoreLine.color = colorBeige;
				break;
			case HudColors.DarkBlue:
				scoreLine.color = darkBlue;
				break;
		}
		
		// Each level starts with the medal and the bonus label hidden.
		miniMedal.gameObject.SetActive(false);  
		timerBonusRoot.SetActive(false);
	}
}
