/*
 * The tests play the game through Play.Run command scripts ("wait", "click", "tap", "screen") and
 * single Engine.Step frames, then read the result from the spawned objects, ScoreManager,
 * WaveManager's statics and label texts. The text Play.Run returns holds the log lines the asserts
 * search, such as started waves, sounds and committed texts. Some tests write WaveManager's
 * current wave chances or level number between steps to force a case. The score panel helpers
 * count on a save thread, so they poll a stat before reading saved bests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using BunnyBonker;
using GarsaLio;

/// <summary>
/// Playing Savannah and Sea (GameLoop_Bonk), then the rules they rest on: the order of a
/// bunny's losses, the special bunny's four hits, payload hit points, children and blasts, the
/// score panel's kind and stars, best scores that only rise.
/// </summary>
public class BonkTests
{
	/// <summary>From the main menu into the chapter, up to the start of its first wave.</summary>
	static void Choose(string chapter)
	{
		// The last wait of 7 seconds is what lets the chapter reach its first wave before the test
		// goes on.
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_" + chapter, "wait 7");
	}

	/// <summary>
	/// Checks the spawned bunnies once per frame, stepping one frame between checks, for at most
	/// 600 frames, then throws; the first match in spawn order wins, so a bunny already on screen
	/// can be returned at once.
	/// </summary>
	static Bunny NextBunny(Func<Bunny, bool> wanted)
	{
		for (int f = 0; f < 600; f++)
		{
			Bunny bunny = Spawner.GetSpawned().OfType<Bunny>().FirstOrDefault(wanted);
			if (bunny != null)
				return bunny;
			Engine.Step(1);
		}
		throw new InvalidOperationException("no such bunny came");
	}

	/// <summary>
	/// With no name every spawned payload counts; otherwise only those whose template has that
	/// name.
	/// </summary>
	static int Payloads(string name = null)
	{
		return Spawner.GetSpawned().OfType<PayLoad>().Count(p => name == null || p.template.name == name);
	}

	static int Score()
	{
		return ScoreManager.Instance.GetLevelScore();
	}

	/// <summary>The score panel for this level score, as time-up shows it, once its scores are saved.</summary>
	static void ScorePanelFor(int score)
	{
		// The seconds stat is read before the panel shows, so Saved can tell when the save thread
		// has added this level's seconds.
		int played = ScoreManager.Instance.GetStatScore(StatType.SecondsPlayed);
		ScoreManager.Instance.RetryLevel();
		ScoreManager.Instance.AddToScore(score);
		GameStatic.GetCurrentGameLoop().ShowScore();
		Saved(played);
		Play.Run("wait 1.5");
	}

	/// <summary>Waits for the score panel's save thread, which adds the level's seconds to the stats last.</summary>
	static void Saved(int played)
	{
		// Polls every 5 ms, at most 400 times (about 2 s), until the stat moves off its old value;
		// since it is written last, the extra 20 ms leave the thread time to finish. If the stat
		// never moves the wait just ends, with no failure.
		for (int i = 0; i < 400 && ScoreManager.Instance.GetStatScore(StatType.SecondsPlayed) == played; i++)
			Thread.Sleep(5);
		Thread.Sleep(20);
	}

	static string Text(string name)
	{
		// Reads the label's text field, which can differ from the text its last Commit printed.
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void SavannahBunniesPopUpLookHideJumpThrowAndTapsScore()
	{
		Play.Start(1);
		Choose("Savannah");
		HashSet<string> seen = new HashSet<string>();
		string taps = "";
		// From frame 300 one tap every 15 frames replaces that frame's step, alternating: frames
		// 300, 330, 360 tap a bunny, frames 315, 345 tap a payload.
		for (int f = 0; f < 60 * 20; f++)
		{
			if (f >= 300 && f % 15 == 0)
				taps += Play.Run(f % 30 == 0 ? "tap Bunny" : "tap PayLoad");
			else
				Engine.Step(1);
			// Every bunny's current state id is recorded each frame, and "Thrown" for any payload
			// caught throwing.
			foreach (Spawnable s in Spawner.GetSpawned())
			{
				if (s is Bunny && ((Bunny)s).GetCurrentState() != null)
					seen.Add(((Bunny)s).GetCurrentState().id.ToString());
				if (s is PayLoad && ((PayLoad)s).IsThrowing())
					seen.Add("Thrown");
			}
		}

		// Each listed state must have been seen at least once; extra states are allowed.
		Assert.Superset(new HashSet<string> { "LookUp", "Peek", "Hide", "Jump", "Hit", "Physic", "Thrown" }, seen);
		Assert.Contains("Sound: Pos2", taps);
		// Matches the log line a text mesh prints on Commit, "Text <object>: <text>".
		Assert.Contains("Text BonusText: ^0+10", taps);
		Assert.True(Score() > 100);
		Assert.Equal(Score().ToString(), Text("Hud_Score"));
	}

	[Fact]
	public void TimeUpShowsTheScorePanelAndItsBestOnTheNextStart()
	{
		string folder = Fresh.Reset();
		Play.Start(5, folder);
		Choose("Sea");
		string run = "";
		// Read before the waves are played so Saved can wait for this run's save.
		int played = ScoreManager.Instance.GetStatScore(StatType.SecondsPlayed);
		// Up to 100 rounds of half a second each, stopping as soon as the log shows the third wave
		// ending.
		for (int i = 0; i < 100 && !run.Contains("End Wave 3"); i++)
			run += Play.Run("wait 0.25", "tap Bunny", "wait 0.25", "tap PayLoad");
		string timeUp = Play.Run("screen");
		string panel = Play.Run("wait 8", "screen");
		Saved(played);
		int score = Score();
		string next = Play.Run("click Score_NextLevel", "wait 1", "screen");
		// Restarting on the same save folder makes the high scores screen read the best saved by
		// the run above.
		Play.Start(6, folder);
		string scores = Play.Run("wait 1", "click Button_HighScores", "wait 1", "screen");

		Assert.Contains("Start Wave 2", run);
		Assert.Contains("TIME IS UP!", timeUp);
		// The screen dump gives each shown text followed by three spaces and its object's name in
		// brackets.
		Assert.Contains(score + "   [ScoreBox_Line1]", panel);
		Assert.Contains("OBJECTIVE 350", panel);
		Assert.Contains("NEXT LEVEL", panel);
		Assert.Contains("LEVEL 2", next);
		Assert.Contains(score + "   [HighScore_Sea_Score]", scores);
	}

	[Fact]
	public void TapsDropTheHatThenThePayloadThenRemoveTheBunnyAndASpecialOneTakesFour()
	{
		Play.Start(2);
		Choose("Sea");
		// Hat and payload chances are 100 and throw and jump chances 0, and the predicate below
		// still checks a hat, a payload and a worn ring.
		WaveManager.currentWave.chancesToHat = 100;
		WaveManager.currentWave.chancesToPayload = 100;
		WaveManager.currentWave.chancesToThrow = 0;
		WaveManager.currentWave.chancesToJump = 0;
		Bunny bunny = NextBunny(b => b.hasAHat && b.hasPayload && b.LifeSaver.activeSelf);
		int score = Score();

		int payloads = Payloads();
		// The first hit drops only the hat: the hat spawns as a payload and the ring is spawned
		// last.
		bunny.hitZone.Press();
		Assert.False(bunny.hasAHat);
		Assert.True(bunny.hasPayload);
		PayLoad hat = Spawner.GetSpawned().OfType<PayLoad>().Last(p => p.template.name == "PirateHat");
		Assert.Equal("LifeSaver", Spawner.GetSpawned().OfType<PayLoad>().Last().template.name);
		bunny.hitZone.Press();
		Assert.False(bunny.hasPayload);
		// Three new payloads across the two hits, counting the hat and the ring; neither hit
		// scores.
		Assert.Equal(payloads + 3, Payloads());
		Assert.Equal(score, Score());
		// The third hit scores 10 and removes the bunny.
		bunny.hitZone.Press();
		Assert.Equal(score + 10, Score());
		Assert.False(bunny.gameObject.activeSelf);
		// After 4 seconds the dropped hat is gone and was left at a height between 0 and 80.
		Play.Run("wait 4");
		Assert.False(hat.gameObject.activeSelf);
		Assert.InRange(hat.transform.position.y, 0, 80);

		// A bunny that jumps wears no ring, so its hit drops none.
		WaveManager.currentWave.chancesToJump = 100;
		// Jumping is forced again, so the bunny looked for still has a hat but no ring.
		Bunny jumper = NextBunny(b => b.hasAHat && !b.LifeSaver.activeSelf);
		payloads = Payloads("LifeSaver");
		jumper.hitZone.Press();
		Assert.False(jumper.hasAHat);
		Assert.Equal(payloads, Payloads("LifeSaver"));

		// From level 48 every bunny is special.
		WaveManager.currentLevelNumber = 48;
		// A specie other than 0 marks the special bunny.
		Bunny special = NextBunny(b => b.specie != 0);
		score = Score();
		// Three hits, one frame apart, neither score nor remove it; the fourth scores 50 and drops
		// 3 to 7 payloads.
		for (int hit = 1; hit <= 3; hit++)
		{
			special.hitZone.Press();
			Engine.Step(1);
		}
		Assert.Equal(score, Score());
		Assert.True(special.gameObject.activeSelf);
		payloads = Payloads();
		special.hitZone.Press();
		Assert.Equal(score + 50, Score());
		Assert.False(special.gameObject.activeSelf);
		Assert.InRange(Payloads() - payloads, 3, 7);
	}

	[Fact]
	public void PayloadsTakeTheirHitPointsBurstIntoChildrenAndBlastWhatIsNear()
	{
		Play.Start(3);
		Choose("Savannah");
		GameObject root = GameStatic.GetSceneRoot();
		PayLoad plant = Spawner.SpawnPayload(root, new Vector3(400, 300, 0), "Plant", 1, 0).GetComponent<PayLoad>();
		PayLoad egg = Spawner.SpawnPayload(root, new Vector3(450, 300, 0), "Egg", 1, 0).GetComponent<PayLoad>();
		egg.Drop(false);
		int score = Score();

		// The plant takes two taps: the first leaves it, the second removes it for 10 points and 2
		// to 4 carrots.
		plant.tapDetector.Press();
		Assert.True(plant.gameObject.activeSelf);
		plant.tapDetector.Press();
		Assert.False(plant.gameObject.activeSelf);
		Assert.Equal(score + 10, Score());
		Assert.InRange(Payloads("Carrot"), 2, 4);

		// The bomb sits where the plant was, 50 units from the egg on x; its blast must push the
		// egg up by more than 50 in speed.
		PayLoad bomb = Spawner.SpawnPayload(root, new Vector3(400, 300, 0), "Bomb", 1, 0).GetComponent<PayLoad>();
		Vector3 velocity = egg.rigidbody.velocity;
		bomb.tapDetector.Press();
		Assert.True(egg.rigidbody.velocity.y > velocity.y + 50);
	}

	[Fact]
	public void ThePanelIsFailWinOrCompleteByTheObjectiveWithStarsFromTheScore()
	{
		Play.Start(4);
		Choose("Savannah");

		// 150 gives the fail panel with one star: retry and main menu buttons, no next level and
		// no medal.
		ScorePanelFor(150);
		Assert.Equal(1, ScorePanel.Instance.totalStars);
		Assert.NotNull(GameObject.Find("Score_PanelFail"));
		Assert.NotNull(GameObject.Find("Score_Retry"));
		Assert.NotNull(GameObject.Find("Score_MainMenu"));
		Assert.Null(GameObject.Find("Score_NextLevel"));
		Assert.Null(GameObject.Find("Score_Medal"));

		// Objective 300: one star up to 150, five from 600, in fifths between.
		var stars = new[] { (300, 2, "BANANA!"), (380, 3, "BUNNY HUNTER!"), (500, 4, "BUNNY EXTERMINATOR!"), (600, 5, "BUNNY SMASHMAGEDDON!") };
		// One score per star count from 2 to 5; each panel shows that count's star and title and
		// no star above it.
		foreach ((int score, int count, string title) in stars)
		{
			ScorePanelFor(score);
			Assert.Equal(count, ScorePanel.Instance.totalStars);
			Assert.Equal(title, Text("Win_StarsTitle"));
			Assert.NotNull(GameObject.Find("Win_Star" + count));
			Assert.Null(GameObject.Find("Win_Star" + (count + 1)));
		}
		// These reflect the last panel, for 600.
		Assert.NotNull(GameObject.Find("Score_NextLevel"));
		Assert.Null(GameObject.Find("Score_Retry"));
		Assert.Equal("score_1", GameObject.Find("Medal_Number").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Null(GameObject.Find("ScoreBox_NewBest"));

		// The last level: the chapter is complete; the chapter total beats the best saved so far.
		WaveManager.currentLevelNumber = 10;
		// On level 10 the complete panel shows, and its best line shows 600.
		ScorePanelFor(1200);
		Assert.NotNull(GameObject.Find("Score_PanelComplete"));
		Assert.NotNull(GameObject.Find("Medal_FooterComplete"));
		Assert.NotNull(GameObject.Find("ScoreBox_NewBest"));
		Assert.Equal("BEST SCORE 600", Text("ScoreBox_Line2"));
		Assert.Contains("number 1", Play.Run("click Score_Retry", "wait 2"));

		ScorePanelFor(0);
		Play.Run("click Score_MainMenu", "wait 2");
		Assert.Equal(Menus.MainMenu, MenuManager.Instance.GetCurrentMenu());
	}

	[Fact]
	public void BestScoresOnlyRiseAndEveryLevelsBestIsReadBack()
	{
		string folder = Fresh.Reset();
		Play.Start(7, folder);
		Choose("Savannah");
		// Two NextLevel calls go from level 1 to level 3, as the second start checks.
		GameStatic.GetCurrentGameLoop().NextLevel();
		GameStatic.GetCurrentGameLoop().NextLevel();
		ScorePanelFor(700);
		// 500 after 700 leaves both bests at 700.
		ScorePanelFor(500);
		Assert.Equal(700, ScoreManager.Instance.GetBestLevelScore());
		Assert.Equal(700, ScoreManager.Instance.GetBestChapterScore());

		// A new start on the same folder must read the bests back from the save.
		Play.Start(7, folder);
		Choose("Savannah");
		GameStatic.GetCurrentGameLoop().NextLevel();
		GameStatic.GetCurrentGameLoop().NextLevel();
		Assert.Equal(3, WaveManager.currentLevelNumber);
		Assert.Equal(700, ScoreManager.Instance.GetBestLevelScore());
		Assert.Equal(700, ScoreManager.Instance.GetBestChapterScore());
		ScorePanelFor(600);
		// Loading the save file itself shows that 600 did not replace 700 for Savannah level 3.
		ScoreData_Level saved = new ScoreData_Level("BestScoreLevel");
		saved.Load();
		Assert.Equal(700, saved.GetScore(Level.Savannah, 3));
	}
}
