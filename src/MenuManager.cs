/*
 * Runs the front-end menus as a grid of screen-sized cells: each screen is placed in a cell, and
 * menuRoot is tweened to the opposite offset so that cell fills the view. Every transition posts a
 * menu-change notification and sets currentMenu before its tween starts, and OnAnimationComplete
 * uses that value to hide the screens left behind. Choosing a level goes to Loading, then to an
 * additive scene load or a cached level root, then to Game. Returning from Game exits the loop and
 * hides the level once the slide back to the main menu ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaLio;
using BunnyBonker;

/// CONTROLS THE MAIN MENU. LOADS RESOURCE.
///
///
///
/// Start SMALL
///	 --> Main Menu (Button: Start, Highscores, Settings, facebook) --> ChooseLevel
//   -->	ChooseLevel (Button: Easy, Middle, Hard) --> Loading
/// -->		Loading (Just displayed for 0.5 sec) --> Game
/// -->		Game (Button: Pause) 
///		 <-- Score
///		  <-- Main Menu (Button: pause)

public class MenuManager : MonoBehaviour
{
	public static MenuManager Instance;
	
	public GameObject menuRoot;
	
	public GameObject mainmenu;
	public GameObject chooseLevel;
	public GameObject score;
	public GameObject achievement;
	public GameObject loading;
	public GameObject about;
	public GameObject connectToFacebook;
	public UIBBlogo bbLogo;
	
	/// <summary>
	/// Tween targets for menuRoot. Moving the root to minus a cell's offset brings that cell on
	/// screen; for example, a screen placed at x = width is shown with the root at x = -width.
	/// </summary>
	private Vector3 storeCellx0y0;
	private Vector3 storeCellx0y2;
	private Vector3 storeCellx1y0;
	private Vector3 storeCellx2y0;
	private Vector3 storeCellx1y_1;
    private Vector3 storeCellx1y_2;
	
	private Menus currentMenu;
	private Level currentLevel;
	private Level levelToLoad;
	
	/// <summary>
	/// Set when leaving a running game so the level is shut down and hidden after the slide to the
	/// main menu completes.
	/// </summary>
	private bool stopCurrentLevel;

	/// <summary>
	/// Level roots already loaded; they are kept inactive between plays so choosing a level again
	/// skips the scene load.
	/// </summary>
	private Dictionary<Level, GameObject> loadedLevels = new Dictionary<Level, GameObject>();
	
	private MenuNotification notificationMenuChange;
	
	private AsyncOperation asyncOperation;
	
	void Awake()
	{
		MenuManager.Instance = this;
		currentMenu = Menus.MainMenu;
		stopCurrentLevel = false;
		
		InitCells();
		

		notificationMenuChange = new MenuNotification(NotificationType.OnChangeMenu);
	
		//Make sure all menus are hidden
		mainmenu.SetActive(false);
		chooseLevel.SetActive(false);
		score.SetActive(false);
		achievement.SetActive(false);
		loading.SetActive(false);
		about.SetActive(false);
		connectToFacebook.SetActive(false);		
	}
	
	void Start()
	{	
		LeaderboardsManager.Instance.SignIn();
		ToMenu();
	}
	
	void InitLayout()
	{
		Vector3 center = ScreenLayout.GetScreenAnchorPosition(Anchor.MiddleCenter);
		Vector3 bottomLeft = ScreenLayout.GetScreenAnchorPosition(Anchor.LowerLeft);
		Vector3 bottomRight = ScreenLayout.GetScreenAnchorPosition(Anchor.LowerRight);
		Vector3 middleRight = ScreenLayout.GetScreenAnchorPosition(Anchor.MiddleRight);
	}
	
	public static void GoToMenu()
	{
		MenuManager.Instance.ToMenu();
	}
			
	internal Menus GetCurrentMenu()
	{
		return currentMenu;
	}
						
	void OnChangeMenuEvent(Menus toMenu)
	{
		// from is taken before currentMenu changes, so listeners see both the old and the new
		// menu.
		notificationMenuChange.from = currentMenu;
		notificationMenuChange.to = toMenu;
		NotificationCenter.defaultCenter.postNotification(notificationMenuChange);
			
		currentMenu = toMenu;
	}
	
	internal void ToMenu()
	{
		//Unpause game
		if(GameStatic.IsPaused())
		{
			GameStatic.ResumeGame();
		}
	
		mainmenu.SetActive(true);
		
		// Coming from Game, the root first jumps so the main menu sits one screen above the view,
		// then slides down into place.
		if(currentMenu == Menus.Game)
		{
			stopCurrentLevel = true;
			
			menuRoot.transform.localPosition = storeCellx0y2;
			menuRoot.SetActive(true);
				
			GameStatic.GetCurrentGameLoop().ExitLevel();
		}
				
		OnChangeMenuEvent(Menus.MainMenu);
		
		
	
		MoveMenu(menuRoot.transform, this.storeCellx0y0);
		bbLogo.ResetPosition();
		bbLogo.PlayAnim();
		
		MyTools.playMusic(MusicNames.Music_Intro);
		
		ScoreManager.Instance.LoadScores();
	}

	public static void GoToAbout()
	{
		MenuManager.Instance.ToAbout();
	}
	
	void ToAbout()
	{
		
		about.SetActive(true);
		
		OnChangeMenuEvent(Menus.About);
		
		MoveToCellx1y0(about);
	}	
	
	public static void GoToScore()
	{
		MenuManager.Instance.ToScore();
	}
	
	void ToScore()
	{
		score.SetActive(true);
		
		OnChangeMenuEvent(Menus.Score);
				
		MoveToCellx1y0(score);
	}
	
	public static void GoToAchievement()
	{
		MenuManager.Instance.ToAchievement();
	}
	
	void ToAchievement()
	{
		PlaceInCell(achievement, 1,0);
		achievement.SetActive(true);
		
		OnChangeMenuEvent(Menus.Achievement);
				
		MoveToCellx2y0(achievement);
	}
	
	public static void GoToLevelSelection()
	{
		MenuManager.Instance.ToLevelSelection();
	}
	
	void ToLevelSelection()
	{
		chooseLevel.SetActive(true);
		
		OnChangeMenuEvent(Menus.ChooseLevel);
				
		MoveToCellx1y0(chooseLevel);
	}
	
	void MoveToCellx1y0(GameObject target)
	{
		PlaceInCell(target, 1,0);
		
		SetZPosition(target, 50);
		SetZPosition(menuRoot, 5);
		 
		MoveMenu(menuRoot.transform, this.storeCellx1y0);
	}
	
	void MoveToCellx2y0(GameObject target)
	{
		PlaceInCell(target, 2,0);
		
		SetZPosition(target, 50);
		
		MoveMenu(menuRoot.transform, this.storeCellx2y0);
	}
	
	public static void GoToLoading(Level level)
	{
		MenuManager.Instance.ToLoading(level);
	}
	
	void ToLoading(Level level)
	{		
		// Stored for LoadLevel, which runs only after the slide to the loading cell finishes.
		levelToLoad = level;
		
		loading.SetActive(true); 
		
		PlaceInCell(loading, 1, -1);
		SetZPosition(loading, 50);
		
		OnChangeMenuEvent(Menus.Loading);
		
		MoveMenu(menuRoot.transform, this.storeCellx1y_1);
	}
	
	public static void GoToGame()
	{
		MenuManager.Instance.ToGame();
	}
	
	void ToGame()
	{
		// Moves the root to an empty cell two screens down, so the menus slide out of view while
		// the level's loop starts.
		OnChangeMenuEvent(Menus.Game);	
		
		MoveMenu(menuRoot.transform, this.storeCellx1y_2);
		
		GameStatic.GetCurrentGameLoop().NewGame();
	}

	public static void GoBack()
	{
		MenuManager.Instance.ToBack();
	}
		
	void ToBack()
	{
		// Back from Achievement goes to Score; Main Menu, Loading and Game ignore the request.
		switch(currentMenu)
		{
			case Menus.MainMenu:
				break;
			case Menus.About:
				ToMenu();
				break;			
			case Menus.Score:
				ToMenu();
				break;
			case Menus.Achievement:
				ToScore();
				break;
			case Menus.ChooseLevel:
				ToMenu();
				break;				
			case Menus.Loading:
				break;
			case Menus.Game:
				break;		
		}
	}
	
	// --------------------------------
	// FACEBOOK
	public void ConnectToFacebook()
	{
	}
	
	public void WindowOpen_Facebook()
	{
		connectToFacebook.SetActive(true);
	}
	
	public void WindowClose_Facebook()
	{
		connectToFacebook.SetActive(false);
	}
	
	// Animation logic
	//------------------------------------------------------------
	void MoveMenu(Transform moveMe, Vector3 target)
	{
		// Every menu move lasts 0.3 seconds and ends in OnAnimationComplete.
		GoTweenConfig config = new GoTweenConfig();
		config.easeType = GoEaseType.QuadOut;
		config.onCompleteHandler += OnAnimationComplete;
		
		PositionTweenProperty pos = new PositionTweenProperty(target, false, true);
		config.addTweenProperty(pos);

		Go.to(moveMe, 0.3f, config);			
	}
	
	public void OnAnimationComplete(AbstractGoTween tween)
	{		
		// currentMenu already holds the destination here, so each case hides screens that may
		// still be active from the previous step.
		switch(currentMenu)
		{
			case Menus.MainMenu:
				chooseLevel.SetActive(false);
				about.SetActive(false);
				score.SetActive(false);
								
				if(stopCurrentLevel)
				{
					GameStatic.GetCurrentGameLoop().ExitGame();
					BunnyBonker.Spawner.CleanPool();

					// currentLevel must already be in loadedLevels, which LevelLoaded ensures;
					// otherwise the dictionary lookup throws.
					loadedLevels[currentLevel].SetActive(false);
		
					Debug.Log ("HIDING CURRENT LEVEL! " + loadedLevels[currentLevel].name);
					
					
					stopCurrentLevel = false;
				}
			break;
			case Menus.About:
			
				mainmenu.SetActive(false);
			break;
				
			case Menus.Score:
				
				mainmenu.SetActive(false);
				achievement.SetActive(false);
			break;
			
			case Menus.Achievement:
			break;
			
			case Menus.ChooseLevel:
				
				mainmenu.SetActive(false);
			break;			
			
			case Menus.Loading:
				
				chooseLevel.SetActive(false);
				// The level starts loading only after the loading screen is fully in view.
				LoadLevel();
			break;
			
			case Menus.Game:
				
				loading.SetActive(false);
			break;			
		}
	}
	
				
	void LoadLevel()
	{
		if(loadedLevels.ContainsKey(levelToLoad))
		{
			Debug.Log ("Level cached: " + levelToLoad);
			LevelLoaded(loadedLevels[levelToLoad]);
		}
		else
		{
			Debug.Log ("Loading level: " + levelToLoad);
			
			// The scene is added to the current one, and its root is then found by name, so the
			// scene's root object must carry the level's name.
			Application.LoadLevelAdditive(levelToLoad.GetName());
			StartCoroutine(WaitForLevelToBeLoaded());
		}
	}

	public IEnumerator WaitForLevelToBeLoaded() 
	{ 
		int counter = 0;
		GameObject levelRoot = null;
		
		// Polls every 0.1 seconds until the root appears; counter records the number of polls for
		// the log, so 3 means about 0.3 seconds.
		while (true) 
		{				
			levelRoot = GameObject.Find(levelToLoad.GetName());
			
			if(levelRoot != null)
				break;
			
			counter += 1;
			yield return new WaitForSeconds(0.1f);
		}

		Debug.Log ("Level root found in " + counter);
		LevelLoaded(levelRoot);
	}

	void LevelLoaded(GameObject levelRoot)
	{	
		Debug.Log ("Level loaded: " + levelToLoad);
		Debug.Log ("Level root: " + levelRoot.name);
		
		levelRoot.SetActive(true);
		currentLevel = levelToLoad;
		
		GameStatic.SetCurrentGameLoop(levelRoot.GetComponent<GameLoop>());
		
		// Any child named _tk2dCamera that comes in with the level is destroyed before play.
		Transform cameraTransform = levelRoot.transform.FindChild("_tk2dCamera");
		
		if(cameraTransform != null)
			Destroy(cameraTransform.gameObject);
		
				
				
		
		
		Debug.Log ("Level root " + levelRoot);
		
		// A cached level passed back in by LoadLevel is already present, so this check keeps it
		// from being added twice.
		if(!loadedLevels.ContainsKey(levelToLoad))
		{
			loadedLevels.Add (currentLevel, levelRoot);

		}
		
		ToGame();
	}
	
	/// <summary>
	/// Cells step by screen size; negative x moves right in the grid and positive y moves down, so
	/// storeCellx1y_2 is (-width, 2*height).
	/// </summary>
	void InitCells()
	{
		float tkScreenWidth = ScreenLayout.Get2dTKScreenWidth();
		float tkScreenHeight = ScreenLayout.Get2dTKScreenHeight();
		
		storeCellx0y0 = new Vector3(0,0,0);
		storeCellx0y2 = new Vector3(0,tkScreenHeight,0);
		
		storeCellx1y0 = new Vector3(-tkScreenWidth,0,0);
		storeCellx2y0 = new Vector3(-tkScreenWidth*2,0,0);

		storeCellx1y_1 = new Vector3(-tkScreenWidth,tkScreenHeight,0);
        storeCellx1y_2 = new Vector3(-tkScreenWidth,tkScreenHeight*2,0);
	}
	
	/// <summary>
	/// Sets only x and y to multiples of the screen size and keeps z; for example, (1,-1) puts the
	/// loading screen one width right and one height down.
	/// </summary>
	void PlaceInCell(GameObject objectToMove, int xCellOffset, int yCellOffset)
	{
		Vector3 tempPosition = objectToMove.transform.localPosition;
		
		float tkScreenWidth = ScreenLayout.Get2dTKScreenWidth();
		float tkScreenHeight = ScreenLayout.Get2dTKScreenHeight();
		
		tempPosition.x = xCellOffset * tkScreenWidth;
		tempPosition.y = yCellOffset * tkScreenHeight;
				
		objectToMove.transform.localPosition = tempPosition; 
	}
	
	void SetZPosition(GameObject moveMe, float z)
	{
		Vector3 tempPosition = moveMe.transform.localPosition;
		tempPosition.z = z;
		moveMe.transform.localPosition = tempPosition; 
	}
}
