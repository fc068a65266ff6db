/*
 * The HUD is driven through Play.Run scripts, while its state is read from Time.time, the
 * positions of the transforms Go is tweening, the timer label, spawn counts, the score and
 * AudioController's category volumes. Each test starts a fresh game and reaches the Savannah
 * chapter through the menus before pressing HUD buttons. Sound settings are checked again after a
 * second start on the same save folder. The last test drives Timer objects by hand, posting pause
 * and resume notifications through NotificationCenter between frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using BunnyBonker;
using GarsaLio;

/// <summary>The HUD's pause, resume, retry, main menu and sound buttons; the timer across a pause.</summary>
public class HudTests
{
	/// <summary>
	/// Script command that chooses the Savannah chapter from the chapter menu.
	/// </summary>
	const string Savannah = "click Button_Savannah";

	/// <summary>
	/// First throws when no category has that name.
	/// </summary>
	static float Volume(string category)
	{
		return AudioController.Instance.AudioCategories.First(c => c.Name == category).Volume;
	}

	/// <summary>
	/// FindAny also returns an inactive object, as the Level_01_Savannah check below needs.
	/// </summary>
	static string Icon(string name)
	{
		return Engine.FindAny(name).GetComponent<tk2dBaseSprite>().CurrentSprite.name;
	}

	static int Second()
	{
		// Drops the first two characters of the timer label and parses the rest as a whole number;
		// any other shape of text throws.
		return int.Parse(HudManager.Instance.timer.text.Substring(2));
	}

	[Fact]
	public void PauseStopsTimeTweensTimerAndMusicAndResumeGoesOnFromTheSameSecond()
	{
		Play.Start();
		Play.Run("wait 1", "click Button_Play", "wait 1", Savannah, "wait 20");
		float time = Time.time;
		int second = Second();
		int spawned = Spawner.GetSpawned().Count;
		int score = ScoreManager.Instance.GetLevelScore();
		// Only tween targets that are transforms are kept, with their positions before the pause,
		// to check that paused tweens do not move them.
		Transform[] moving = Go._tweens.Select(t => t.target).OfType<Transform>().ToArray();
		Vector3[] where = moving.Select(t => t.position).ToArray();

		// The pause menu's background covers the game: taps reach no bunny or payload.
		string paused = Play.Run("click Hud_Pause", "wait 3", "tap Bunny", "tap PayLoad", "screen");

		Assert.Contains("PAUSED", paused);
		// Time.time does not advance during the 3 seconds waited in pause.
		Assert.Equal(time, Time.time);
		Assert.NotEmpty(moving);
		Assert.Equal(where, moving.Select(t => t.position).ToArray());
		Assert.Equal(second, Second());
		Assert.Equal(spawned, Spawner.GetSpawned().Count);
		Assert.Contains("Nothing to tap: Bunny", paused);
		Assert.Contains("Nothing to tap: PayLoad", paused);
		Assert.Equal(score, ScoreManager.Instance.GetLevelScore());
		Assert.Equal(0f, Volume("Music"));

		// After resume the tap finds a bunny again.
		Assert.DoesNotContain("Nothing to tap", Play.Run("click Hud_Resume", "wait 1", "tap Bunny"));
		Assert.False(HudManager.Instance.pauseMenuRoot.activeSelf);
		Assert.Equal(1f, Volume("Music"));
		// The timer goes on from the paused second: a label paused at 40 reads 39 after the one
		// second waited.
		Assert.Equal(second - 1, Second());
	}

	[Fact]
	public void PauseAndResumeOnTheIntroOrTimeUpBoardChangeNothingElse()
	{
		Play.Start();
		Play.Run("wait 1", "click Button_Play", "wait 1", Savannah, "wait 1.5");
		string intro = Play.Run("click Hud_Pause", "wait 5", "click Hud_Resume", "wait 0.5", "screen");
		// Played 43.5 seconds in total, which reaches the time-up board before the second pause.
		string timeUp = Play.Run("wait 42", "click Hud_Pause", "wait 5", "click Hud_Resume", "wait 0.5", "screen");
		string score = Play.Run("wait 3");

		Assert.DoesNotContain(" Wave", intro);
		Assert.Contains("LEVEL 1", intro);
		// Pausing on the board neither restarts nor repeats the waves: each wave boundary is
		// logged once.
		Assert.Single(timeUp.Split('\n'), l => l.StartsWith("Start Wave 1"));
		Assert.Single(timeUp.Split('\n'), l => l.StartsWith("End Wave 3"));
		Assert.EndsWith("TIME IS UP!   [TimeIsUp_Text]", timeUp.Trim());
		Assert.DoesNotContain("Exception", timeUp + score);
		Assert.Contains("Music: Music_ScoreCard", score);
	}

	[Fact]
	public void RetryStartsANewGameAtLevelOne()
	{
		Play.Start();
		Play.Run("wait 1", "click Button_Play", "wait 1", Savannah, "wait 20", "tap Bunny");
		// 20 seconds in, the level is in its second wave.
		Assert.Equal(2, WaveManager.currentWaveNumber);

		// Retry is clicked straight after pause, with no wait between.
		string retry = Play.Run("click Hud_Pause", "click Hud_Retry", "wait 4", "screen");

		Assert.Contains("number 1", retry);
		Assert.Contains("Start Wave 1", retry);
		Assert.Equal(1, WaveManager.currentWaveNumber);
		Assert.Equal(0, ScoreManager.Instance.GetLevelScore());
		Assert.False(GameStatic.IsPaused());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MainMenuSlidesBackHidesTheLevelEmptiesThePoolsAndTheChapterPlaysAgain()
	{
		Play.Start();
		Play.Run("wait 1", "click Button_Play", "wait 1", Savannah, "wait 20");
		Assert.Contains(Spawner.GetSpawned(), s => s is Bunny);
		Transform menuRoot = MenuManager.Instance.menuRoot.transform;

		Play.Run("click Hud_Pause", "click Hud_MainMenu");
		// Straight after the click the menu is still above its place; one second later it has slid
		// to zero.
		Assert.True(menuRoot.localPosition.y > 0);
		string menu = Play.Run("wait 1", "screen", "tap Bunny");

		Assert.Equal(Vector3.zero, menuRoot.localPosition);
		Assert.Contains("PLAY", menu);
		Assert.Contains("Nothing to tap: Bunny", menu);
		Assert.False(Engine.FindAny("Level_01_Savannah").activeSelf);
		// Only the menu's own sky fills again: nothing the level spawned is left.
		Assert.All(Spawner.GetSpawned(), s => Assert.True(s is Cloud && s.transform.parent.name == "Menu_Sky"));
		// Leaving through the pause menu puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);

		string again = Play.Run("click Button_Play", "wait 1", Savannah, "wait 8");
		// Playing the chapter again logs that its level was cached.
		Assert.Contains("Level cached", again);
		Assert.Contains("Start Wave 1", again);
	}

	[Fact]
	public void SoundOffSilencesEverythingShowsOffIconsAndIsRestoredAtTheNextStart()
	{
		string folder = Fresh.Reset();
		Play.Start(1, folder);
		Play.Run("wait 1", "click Button_Play", "wait 1", Savannah, "wait 20", "click Hud_Pause");

		// Sound is turned off in pause, then play, a tap and the way back to the menu must log no
		// sound or music.
		string off = Play.Run("click Hud_Sound", "click Hud_Resume", "wait 3", "tap Bunny", "click Hud_Pause", "click Hud_MainMenu", "wait 1");

		Assert.DoesNotContain("Sound:", off);
		Assert.DoesNotContain("Music:", off);
		Assert.Equal(0f, Volume("Music"));
		Assert.Equal(0f, Volume("SoundFx"));
		Assert.Equal("icon_sound_off", Icon("Hud_Sound"));
		Assert.Equal("icon_sound_off", Icon("Button_Sound"));

		// Play.Start's own output is searched too, since music could start there.
		string restart = Play.Start(1, folder) + Play.Run("wait 1");
		Assert.DoesNotContain("Music:", restart);
		Assert.Equal("icon_sound_off", Icon("Button_Sound"));
		Assert.Equal(0f, Volume("SoundFx"));

		// Turning sound back on plays the click at once.
		string on = Play.Run("click Button_Sound");
		Assert.Contains("Sound: InterfaceClick", on);
		Assert.Equal("icon_sound_on", Icon("Button_Sound"));
	}

	[Fact]
	public void AResumeRestartsOnlyATimerThatWasRunningWhenPaused()
	{
		Fresh.Reset();
		Timer cancelled = new Timer(), finished = new Timer(), running = new Timer(), cancelledInPause = new Timer();
		List<string> stops = new List<string>();
		cancelled.TimerStop += () => stops.Add("cancelled");
		finished.TimerStop += () => stops.Add("finished");
		running.TimerStop += () => stops.Add("running");
		cancelledInPause.TimerStop += () => stops.Add("cancelled in pause");
		// Timers here advance only in this helper: each frame steps the engine, then updates all
		// four.
		System.Action<int> tick = frames =>
		{
			for (int i = 0; i < frames; i++)
			{
				Engine.Step(1);
				cancelled.UpdateTimer();
				finished.UpdateTimer();
				running.UpdateTimer();
				cancelledInPause.UpdateTimer();
			}
		};
		// cancelled is stopped before any frame; finished runs 1 s, running 10 s, cancelledInPause
		// 2 s.
		cancelled.StartTimer(1);
		cancelled.CancelTimer();
		finished.StartTimer(1);
		running.StartTimer(10);
		cancelledInPause.StartTimer(2);
		tick(90);
		float left = running.GetTimeLeft();

		// Cancelled while paused, cancelledInPause must stay stopped after the resume.
		NotificationCenter.defaultCenter.postNotification(new Notification(NotificationType.OnPauseGame, 0));
		cancelledInPause.CancelTimer();
		tick(120);
		NotificationCenter.defaultCenter.postNotification(new Notification(NotificationType.OnResumeGame, 0));
		// The 120 paused frames did not count, so running has the same time left, to three
		// decimals.
		Assert.Equal(left, running.GetTimeLeft(), 3);
		tick(120);

		// Only finished ran out; cancelled timers never report, and running still has 7 whole
		// seconds.
		Assert.Equal(new List<string> { "finished" }, stops);
		Assert.Equal(7, running.GetSecondsLeft());
	}
}
