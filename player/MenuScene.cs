using System;
using UnityEngine;
using BunnyBonker;
using GarsaLio;
using Make = global::Build;

/// <summary>
/// The menu scene, as the game's Unity scene holds it: the 2D camera, the nine screen anchors, the
/// CommonLoader that loads the menu resources, and "Menus": MenuManager with its sliding root, the
/// panels and their buttons, the high-score and achievement boxes. Panels are laid out in their own
/// 800 x 480 cell (origin lower-left); MenuManager moves them to their cells and slides the root.
/// Every button has a unique name, for the player's `click NAME`.
/// </summary>
internal static class MenuScene
{
	const float Width = 800f;
	const float Height = 480f;

	internal static GameObject Build()
	{
		GameObject root = Make.Root("MenuScene");

		MainCamera(root);
		Anchors(root);

		CommonLoader loader = Make.Add<CommonLoader>(Make.Obj("CommonLoader", root));
		loader.loadMenu = true;

		GameObject menus = Make.Obj("Menus", root);
		MenuManager manager = Make.Add<MenuManager>(menus);
		GameObject menuRoot = Make.Obj("MenuRoot", menus);
		manager.menuRoot = menuRoot;

		manager.mainmenu = MainMenu(menuRoot, manager);
		manager.chooseLevel = ChooseLevel(menuRoot);
		manager.score = ScorePanel(menuRoot);
		manager.achievement = AchievementPanel(menuRoot);
		manager.loading = Loading(menuRoot);
		manager.about = About(menuRoot);
		Scenery.Menu(root, manager.mainmenu);
		return root;
	}

	/// <summary>The tk2d camera reading the 800 x 480 screen, also the main camera.</summary>
	static void MainCamera(GameObject root)
	{
		GameObject go = Make.Obj("_tk2dCamera", root, 0, 0, -10);
		Make.Add<tk2dCamera>(go).screenExtents = Startup.ScreenExtents;
		Make.Add<Camera>(go);
		go.tag = "MainCamera";
	}

	/// <summary>"Anchor_" plus each Anchor name, at the screen's corners, edge middles and center.</summary>
	static void Anchors(GameObject root)
	{
		foreach (Anchor anchor in Enum.GetValues(typeof(Anchor)))
		{
			if (anchor == Anchor.None)
				continue;
			int row = (int)anchor / 3;
			int column = (int)anchor % 3;
			Make.Obj("Anchor_" + anchor, root, column * Width / 2, Height - row * Height / 2);
		}
	}

	// Panels ---------------------------------------------------------------------------------------

	static GameObject MainMenu(GameObject menuRoot, MenuManager manager)
	{
		GameObject panel = Panel(menuRoot, "MainMenu", "MAIN MENU");

		GameObject logo = Make.Obj("Logo", panel, 400, 350);
		Make.Add<tk2dSprite>(logo).SetSprite("menu_logo");
		manager.bbLogo = Make.Add<UIBBlogo>(logo);

		Button(panel, "Play", "PLAY", MenuManager.GoToLevelSelection, 400, 230);
		Button(panel, "HighScores", "HIGH SCORES", MenuManager.GoToScore, 400, 170);
		Button(panel, "About", "ABOUT", MenuManager.GoToAbout, 400, 110);
		Button(panel, "Facebook", "FACEBOOK", () => manager.WindowOpen_Facebook(), 100, 40);

		// The sound toggle sits in the lower-right corner: its holder is moved to that anchor.
		GameObject corner = Make.Obj("SoundCorner", panel);
		Make.Add<MoveToAnchor>(corner).anchor = Anchor.LowerRight;
		tk2dUIItem sound = Button(corner, "Sound", null, () => SoundManager.Instance.ToggleSound(), -50, 50);
		tk2dSprite icon = Make.Add<tk2dSprite>(sound.gameObject);
		icon.SetSprite("icon_sound_on");
		Make.Add<RegisterSoundIcon>(sound.gameObject).sprite = icon;

		manager.connectToFacebook = FacebookWindow(panel, manager);
		return panel;
	}

	/// <summary>The Facebook window over the main menu, with the manager that logs to its console.</summary>
	static GameObject FacebookWindow(GameObject mainmenu, MenuManager manager)
	{
		GameObject window = Make.Obj("FacebookWindow", mainmenu, 0, 0, -20);
		Make.Text(window, "Title_Facebook", "FACEBOOK", 400, 360);
		Make.Text(window, "Text_Facebook", "CONNECT WITH YOUR FRIENDS", 400, 300);
		Button(window, "Facebook_Connect", "CONNECT", () => manager.ConnectToFacebook(), 400, 220);
		Button(window, "Facebook_Close", "CLOSE", () => manager.WindowClose_Facebook(), 400, 160);

		GameObject facebook = Make.Obj("FacebookManager", window);
		DebugConsole console = Make.Add<DebugConsole>(facebook);
		console.output = Make.Text(window, "Text_FacebookLog", "", 400, 100);
		Make.Add<MyFacebookManager>(facebook).debugConsole = console;
		return window;
	}

	static GameObject ChooseLevel(GameObject menuRoot)
	{
		GameObject panel = Panel(menuRoot, "ChooseLevel", "CHOOSE LEVEL");
		Button(panel, "Savannah", "SAVANNAH", () => MenuManager.GoToLoading(Level.Savannah), 250, 310);
		Button(panel, "Sea", "AT SEA", () => MenuManager.GoToLoading(Level.Sea), 550, 310);
		Button(panel, "Space", "IN SPACE", () => MenuManager.GoToLoading(Level.Space), 250, 170);
		Button(panel, "Pie", "PIE ATTACK", () => MenuManager.GoToLoading(Level.Pie), 550, 170);
		Back(panel, "ChooseLevel");

		GameObject difficulty = Make.Obj("DifficultyGroup", panel, 400, 60);
		Make.Add<tk2dUIToggleButtonGroup>(difficulty);
		Make.Add<SetRadioGroup_Difficulty>(difficulty);
		return panel;
	}

	/// <summary>One box a chapter, each with the achievement and stat it goes with.</summary>
	static GameObject ScorePanel(GameObject menuRoot)
	{
		GameObject panel = Panel(menuRoot, "Score", "HIGH SCORES");
		HighScore(panel, LevelEnum.Savannah, AchievementEnum.SafariHunter, StatEnum.SavannahBestLevel, 200, 330);
		HighScore(panel, LevelEnum.Sea, AchievementEnum.PirateKing, StatEnum.AtSeaBestLevel, 600, 330);
		HighScore(panel, LevelEnum.Space, AchievementEnum.SpaceMan, StatEnum.InSpaceBestLevel, 200, 190);
		HighScore(panel, LevelEnum.Pie, AchievementEnum.PieOverload, StatEnum.PieAttackBestLevel, 600, 190);
		Back(panel, "Score");
		Button(panel, "Achievements", "ACHIEVEMENTS", MenuManager.GoToAchievement, 400, 60);
		return panel;
	}

	static void HighScore(GameObject panel, LevelEnum level, AchievementEnum achievement, StatEnum stat, float x, float y)
	{
		string name = "HighScore_" + level;
		GameObject go = Make.Obj(name, panel, x, y);
		HighScoreBox box = Make.Add<HighScoreBox>(go);
		box.level = level;
		box.achievement = achievement;
		box.stat = stat;
		box.icon = Make.Sprite(go, name + "_Icon", "score_icon", -120, 0);
		box.title = Make.Text(go, name + "_Title", "", 0, 25);
		box.score = Make.Text(go, name + "_Score", "", 0, -20);
		box.medal = Make.Sprite(go, name + "_Medal", "medal", 130, 0).gameObject;
		box.medal.SetActive(false);
	}

	/// <summary>One box an achievement, two columns of four.</summary>
	static GameObject AchievementPanel(GameObject menuRoot)
	{
		GameObject panel = Panel(menuRoot, "Achievement", "ACHIEVEMENTS");
		int i = 0;
		foreach (AchievementEnum achievement in Enum.GetValues(typeof(AchievementEnum)))
		{
			string name = "Achievement_" + achievement;
			GameObject go = Make.Obj(name, panel, i % 2 == 0 ? 200 : 600, 370 - (i / 2) * 85);
			AchievementBox box = Make.Add<AchievementBox>(go);
			box.achievement = achievement;
			box.lockedIcon = Make.Sprite(go, name + "_Lock", "icon_locked", -170, 0).gameObject;
			box.title = Make.Text(go, name + "_Title", "", 0, 22);
			box.requirement = Make.Text(go, name + "_Requirement", "", 0, 0);
			box.textObjective = Make.Text(go, name + "_Progress", "", 0, -22);
			i++;
		}
		Back(panel, "Achievement");
		return panel;
	}

	static GameObject Loading(GameObject menuRoot)
	{
		return Panel(menuRoot, "Loading", "LOADING");
	}

	/// <summary>About: the links (one OpenUrls, a button a page) and the frame-rate readout.</summary>
	static GameObject About(GameObject menuRoot)
	{
		GameObject panel = Panel(menuRoot, "About", "ABOUT");
		Make.Text(panel, "Text_About", "THANKS FOR PLAYING!", 400, 340);

		OpenUrls urls = Make.Add<OpenUrls>(Make.Obj("Links", panel));
		Button(panel, "Link_Facebook", "FACEBOOK", () => urls.OpenFacebookPage(), 200, 220);
		Button(panel, "Link_Twitter", "TWITTER", () => urls.OpenTwitterPage(), 400, 220);
		Button(panel, "Link_Store", "RATE US", () => urls.OpenStorePage(), 600, 220);
		Back(panel, "About");

		GameObject fps = Make.Obj("FPS", panel);
		Make.Add<fpsTextMesh>(fps).textObject = Make.Text(panel, "Text_FPS", "", 720, 20).gameObject;
		return panel;
	}

	// Pieces ---------------------------------------------------------------------------------------

	/// <summary>A panel under the menu root: a background filling the screen and its title.</summary>
	static GameObject Panel(GameObject menuRoot, string name, string title)
	{
		GameObject panel = Make.Obj(name, menuRoot);
		GameObject background = Make.Obj("Background_" + name, panel, Width / 2, Height / 2, 10);
		Make.Add<tk2dSlicedSprite>(background).SetSprite("panel_background");
		Make.Add<AutoLayout>(background).scaleToScreen = true;
		Make.Text(panel, "Title_" + name, title, 400, 440);
		return panel;
	}

	/// <summary>
	/// "Button_" + id, wired to onClick, with a click sound and, when given, a label "Label_" + id.
	/// </summary>
	static tk2dUIItem Button(GameObject parent, string id, string label, Action onClick, float x, float y)
	{
		tk2dUIItem item = Make.Button(parent, "Button_" + id, onClick, x, y);
		UISoundItems sounds = Make.Add<UISoundItems>(item.gameObject);
		sounds.uiItem = item;
		sounds.clickButtonSound = SoundNames.InterfaceClick;
		if (label != null)
			Make.Text(item.gameObject, "Label_" + id, label);
		return item;
	}

	static void Back(GameObject panel, string panelName)
	{
		Button(panel, "Back_" + panelName, "BACK", MenuManager.GoBack, 80, 440);
	}
}
