/*
 * Drives the game from startup through its menus with Play.Start and Play.Run command scripts,
 * then checks the printed output and the live objects found by name. Saves are written into the
 * folder that Fresh.Reset returns before Play.Start is given that folder, so the game reads them
 * when it starts. Menu moves are timed with "wait", so the checks depend on the slide lengths the
 * tests assume.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using BunnyBonker;

/// <summary>The start, the menus, the high-score and achievement screens, choosing a chapter.</summary>
public class MenuTests
{
	[Fact]
	public void StartLoadsEverythingShowsTheMainMenuAndPlaysTheIntro()
	{
		// Start's output holds what was printed while loading, which is where the intro music line
		// appears; the screen dump comes one second later.
		string start = Play.Start();
		string screen = Play.Run("wait 1", "screen");

		Assert.Contains("Music: Music_Intro", start);
		Assert.Contains("MAIN MENU", screen);
		// Each startup resource is looked up under its name with a leading underscore, spelled
		// exactly as the scene names it.
		foreach (string resource in new[] { "PoolMenu", "PayloadDefenitions", "LevelDefenitions", "WaveDefenitions", "SoundManager", "EasySaveSettings", "PauseController" })
			Assert.NotNull(GameObject.Find("_" + resource));
		Assert.NotNull(MenuManager.Instance);
		Assert.NotNull(LevelTemplates.Instance.GetLevel(Level.Space));
	}

	[Fact]
	public void EachMenuMoveSlidesTheRootAndHidesThePanelLeftBehind()
	{
		Play.Start();
		MenuManager menus = MenuManager.Instance;
		Play.Run("wait 1", "click Button_About", "wait 0.1");
		// Sampled 0.1 s into a one-second slide, the root must lie strictly between its start and
		// -800, which shows a tween and not a jump.
		float halfway = menus.menuRoot.transform.localPosition.x;
		Play.Run("wait 1");

		Assert.InRange(halfway, -799f, -1f);
		// Compared to one decimal place, so a slide that stops a fraction short still passes.
		Assert.Equal(-800f, menus.menuRoot.transform.localPosition.x, 1);
		Assert.False(menus.mainmenu.activeSelf);
		Assert.Contains("ABOUT", Play.Run("screen"));

		// The back click and its full wait return to the main menu first, so the about panel is
		// hidden again when the connect panel opens.
		Play.Run("click Button_Back_About", "wait 1", "click Button_Facebook");
		Assert.True(menus.connectToFacebook.activeSelf);
		Assert.False(menus.about.activeSelf);
		Play.Run("click Button_Facebook_Close");
		Assert.False(menus.connectToFacebook.activeSelf);
		// Opening and closing this panel leaves the current menu at MainMenu.
		Assert.Equal(Menus.MainMenu, menus.GetCurrentMenu());
	}

	[Fact]
	public void HighScoresShowWhatWasSavedAndAchievementsTheirProgress()
	{
		string folder = Fresh.Reset();
		new ScoreData_Chapter("BestScoreChapter").Save(Level.Sea, 1234);
		// A save from before most stats existed holds the hats alone.
		object stats = new ScoreData_Stats();
		// The stats tag comes from the non-public instance method GetUniqueTag through reflection,
		// so the save below lands under the same key the game reads.
		string tag = (string)stats.GetType().GetMethod("GetUniqueTag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(stats, null);
		// Only the TopHat entry is stored, with 7; stats with no entry show as 0 / 50 and the best
		// level as 0.
		ES2.Save(new Dictionary<string, int> { { StatType.TopHat.GetUID(), 7 } }, tag);
		Play.Start(1, folder);

		string scores = Play.Run("wait 1", "click Button_HighScores", "wait 1", "screen");
		string achievements = Play.Run("click Button_Achievements", "wait 1", "screen");
		// Backs out in reverse order, achievements then scores, so the main menu is current again
		// and the score panel is hidden.
		Play.Run("click Button_Back_Achievement", "wait 1", "click Button_Back_Score", "wait 1");

		Assert.Contains("1234", scores);
		Assert.Contains("AT SEA", scores);
		Assert.Contains("HAT LOVER", achievements);
		Assert.Contains("7 / 50", achievements);
		Assert.Contains("0 / 50", achievements);
		Assert.Contains("BEST LEVEL: 0", achievements);
		Assert.Equal(Menus.MainMenu, MenuManager.Instance.GetCurrentMenu());
		Assert.False(MenuManager.Instance.score.activeSelf);
	}

	[Fact]
	public void ChoosingAChapterLoadsItAndStartsTheFirstWave()
	{
		Play.Start();
		// "wait 8" covers the chapter load and intro, so the first wave has started by the time
		// the screen is printed.
		string run = Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Savannah", "wait 8", "screen");

		Assert.Contains("LEVEL 1", run);
		Assert.Contains("300 POINTS!", run);
		Assert.Contains("Start Wave 1", run);
		Assert.Contains("OBJECTIVE: 300", run);
		// A substring check, so any timer reading that begins with 0:3 passes, whatever second the
		// screen is taken.
		Assert.Contains("0:3", run);
	}
}
