/*
 * Tests the clock, freeze and anti-gravity power-ups by opening a chapter, sending one in with
 * Spawner.SpawnPowerUp, tapping it and reading the printed output, the time scale, gravity and the
 * state of each live entity. Chapter starts the player with a seed and waits a given time after
 * the chapter click. TapClock waits for a spawned clock, taps it and reads the bonus seconds. Live
 * and State take snapshots of spawned objects and of their current state. The waits in each test
 * add up to timelines that put the tap in a chosen wave.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using BunnyBonker;
using GarsaLio;

/// <summary>
/// The clock, freeze and anti-gravity power-ups, and the rules they rest on. Each test sends the
/// power-up in through Spawner.SpawnPowerUp, the call GameLoop.SpawnPowerUP makes at random times.
/// </summary>
public class PowerUpTests
{
	/// <summary>
	/// Returns only the Run output, not Start's. The wait counts from the chapter click: for
	/// example, 31 s plus TapClock's 3 s puts the tap at 34 s, when the Savannah timer reads 0:10.
	/// </summary>
	static string Chapter(int seed, string chapter, float wait)
	{
		Play.Start(seed);
		return Play.Run("wait 1", "click Button_Play", "wait 1", "click " + chapter, "wait " + wait);
	}

	/// <summary>Taps a clock sent in 3 s before (now on screen); returns the output and the seconds it gave.</summary>
	static string TapClock(out int seconds)
	{
		Spawner.SpawnPowerUp(PowerUpType.Clock);
		string tap = Play.Run("wait 3", "tap Clock", "screen");
		// The pattern captures a single digit, which is enough for the 3 to 5 seconds the tests
		// expect.
		seconds = int.Parse(Regex.Match(tap, @"\+(\d) SEC").Groups[1].Value);
		return tap;
	}

	/// <summary>
	/// Copies into an array, so later Except or Intersect checks compare against a fixed set and
	/// not against what spawns afterwards.
	/// </summary>
	static T[] Live<T>() where T : Spawnable
	{
		return Spawner.GetSpawned().OfType<T>().ToArray();
	}

	static AIStatesTypes State(FsmEntity entity)
	{
		return entity.GetCurrentState().id;
	}

	[Fact]
	public void ClockInTheLastWaveAddsSecondsAndTheBonusTimeNoticeShows()
	{
		Chapter(8, "Button_Savannah", 31);
		string tap = TapClock(out int seconds);
		// Timeline: 0:10 at the tap, 0:01 nine seconds later and 0:00 one second after that, when
		// the bonus notice shows while the HUD still shows the bonus.
		string main = Play.Run("wait 9", "screen");
		string bonus = Play.Run("wait 1", "screen");

		Assert.Contains("Sound: ChineseBell", tap);
		Assert.InRange(seconds, 3, 5);
		Assert.Contains("+" + seconds + " SEC   [BonusText]", tap);
		Assert.Contains("0:10   [Hud_Timer]", tap);
		Assert.Contains("+" + seconds + "   [Hud_TimerBonus]", tap);
		Assert.Contains("0:01   [Hud_Timer]", main);
		Assert.Contains("BONUS TIME!", bonus);
		Assert.Contains("0:00   [Hud_Timer]", bonus);
		Assert.Contains("+" + seconds + "   [Hud_TimerBonus]", bonus);
		// The bonus seconds run only after the main timer reaches zero: the wave has not ended
		// after seconds − 1 more and has ended one second later.
		Assert.DoesNotContain("End Wave 3", Play.Run("wait " + (seconds - 1)));
		Assert.Contains("End Wave 3", Play.Run("wait 1"));
	}

	[Fact]
	public void FreezeSlowsEveryTweenStopsSpawningAndShowsTheBannerForThreeSeconds()
	{
		Chapter(2, "Button_Savannah", 8);
		Spawner.SpawnPowerUp(PowerUpType.FreezeTime);
		Play.Run("tap FreezeTime", "wait 0.05");
		Transform banner = HudManager.Instance.freezeModeRoot.transform;
		Bunny[] before = Live<Bunny>();

		// Freeze sets the time scale to 0.1 and gravity to -50, a tenth of the -500 restored
		// afterwards.
		Assert.Equal(0.1f, GameStatic.GetTimeScale());
		Assert.Equal(-50f, Physics.gravity.y);
		// Every tween except the one targeting the banner must run at 0.1; the banner's own tween
		// is left out of the check.
		Assert.All(Go._tweens.Where(t => !ReferenceEquals(t.target, banner)), t => Assert.Equal(0.1f, t.timeScale));
		Assert.Contains("FREEZE!", Play.Run("wait 2.8", "screen"));
		// At 2.85 s the banner still shows and no new bunny has appeared. At 3.25 s the banner is
		// gone and the time scale, gravity and tween scales are back to 1.
		Assert.Empty(Live<Bunny>().Except(before));

		string after = Play.Run("wait 0.4", "screen");
		Assert.DoesNotContain("FREEZE!", after);
		Assert.Equal(1f, GameStatic.GetTimeScale());
		Assert.Equal(-500f, Physics.gravity.y);
		Assert.All(Go._tweens, t => Assert.Equal(1f, t.timeScale));
		Play.Run("wait 1");
		Assert.NotEmpty(Live<Bunny>().Except(before));
	}

	[Fact]
	public void AntiGravityPullsEverythingToTheMagnetThenDropsExplodesAndMovesOn()
	{
		// Savannah: bunnies float up, payloads go to the magnet; after 3 s the payloads drop.
		Chapter(5, "Button_Savannah", 10);
		// Payloads in play: a special bunny's burst, through the game's own call.
		Spawner.SpawnPayloads(Live<Bunny>()[0].gameObject, 1f, PayloadTemplates.Instance.Get("Carrot"), 3);
		Spawner.SpawnPowerUp(PowerUpType.AntiGravity);
		string on = Play.Run("tap AntiGravity", "wait 1", "screen");
		Bunny[] bunnies = Live<Bunny>();
		PayLoad[] payloads = Live<PayLoad>();

		Assert.Contains("Sound: PowerUp_Magnet", on);
		Assert.Contains("ANTI-GRAVITY!", on);
		Assert.NotEmpty(payloads);
		// One second after the tap, every payload is held within y 370–390 and x 360–440.
		Assert.All(payloads, p => Assert.InRange(p.transform.position.y, 370f, 390f));
		Assert.All(payloads, p => Assert.InRange(p.transform.position.x, 360f, 440f));
		Assert.All(bunnies, b => Assert.Equal(AIStatesTypes.AntiGravity, State(b)));
		// By 3.2 s after the tap the notice is gone, payloads are no longer kinematic, bunnies are
		// back in the Physic state and currentPowerUp is None.
		Assert.DoesNotContain("ANTI-GRAVITY!", Play.Run("wait 2.2", "screen"));
		Assert.All(payloads, p => Assert.False(p.rigidbody.isKinematic));
		Assert.All(bunnies, b => Assert.Equal(AIStatesTypes.Physic, State(b)));
		Assert.Equal(PowerUpType.None, PowerUp.currentPowerUp);

		// Space: rockets go 80 units from the magnet's tip, then explode and free their riders.
		Chapter(2, "Button_Space", 12.5f);
		// Chapter restarts the player, so this half runs in a fresh Space game with its own seed.
		Spawner.SpawnPowerUp(PowerUpType.AntiGravity);
		Play.Run("tap AntiGravity", "wait 1");
		Rocket[] rockets = Live<Rocket>();
		Vector3 tip = HudManager.Instance.GetMagnetTip();

		Assert.NotEmpty(rockets);
		Assert.All(rockets, r => Assert.Equal(AIStatesTypes.RocketAntiGravity, State(r)));
		// Rockets are held 80 ± 4 units from GetMagnetTip.
		Assert.All(rockets, r => Assert.InRange(Vector3.Distance(r.transform.position, tip), 76f, 84f));
		Assert.Contains("Sound: BombExplode", Play.Run("wait 2.2"));
		// Rockets that exploded are no longer spawned, and every bunny left is floating.
		Assert.Empty(Live<Rocket>().Intersect(rockets));
		Assert.All(Live<Bunny>(), b => Assert.Equal(AIStatesTypes.Floating, State(b)));
	}

	[Fact]
	public void OnlyOneFreezeOrAntiGravityRunsAtATimeAndTheBonusWaitsForTheLastWave()
	{
		Chapter(2, "Button_Savannah", 6);
		foreach (PowerUpType type in new[] { PowerUpType.FreezeTime, PowerUpType.FreezeTime, PowerUpType.AntiGravity, PowerUpType.AntiGravity })
			Spawner.SpawnPowerUp(type);
		// Both freezes and both anti-gravities are tapped at once; none of the taps reports
		// "Nothing to tap".
		string taps = Play.Run("tap FreezeTime", "tap FreezeTime", "tap AntiGravity", "tap AntiGravity", "wait 0.1");
		PowerUp[] left = Live<PowerUp>().Where(p => p.sprite.activeSelf).ToArray();

		// Splitting on the sound name and dropping the first piece leaves one piece for each time
		// the sound plays, so Single means exactly one wind sound and one magnet sound.
		Assert.Single(taps.Split("PowerUp_Wind")[1..]);
		Assert.Single(taps.Split("PowerUp_Magnet")[1..]);
		Assert.DoesNotContain("Nothing to tap", taps);
		// The untaken power-ups stay visible, one of each type, in this order; left[1] is
		// therefore the anti-gravity.
		Assert.Equal(new[] { typeof(FreezeTime), typeof(AntiGravity) }, left.Select(p => p.GetType()));
		// 3.3 s after the first freeze, the second one can be taken and plays the wind sound
		// again.
		Assert.Contains("PowerUp_Wind", Play.Run("wait 3.2", "tap FreezeTime", "wait 0.1"));
		// The anti-gravity nobody took (slowed by both freezes) leaves past the right edge at its path's end.
		Play.Run("wait 10");
		Assert.False(left[1].gameObject.activeSelf);
		// Inactive, with x between 880 and 1100, to the right of an 800-wide screen.
		Assert.InRange(left[1].transform.position.x, 880f, 1100f);

		// A clock tapped in wave 1 shows on the HUD but leaves waves 1 and 2 their 12 s; wave 3 gets it.
		Chapter(3, "Button_Savannah", 8);
		TapClock(out int seconds);
		string wave1 = Play.Run("wait 4.5", "screen");
		Assert.Contains("+" + seconds + "   [Hud_TimerBonus]", wave1);
		Assert.DoesNotContain("End Wave 1", wave1);
		Assert.Contains("End Wave 1", Play.Run("wait 1"));
		Assert.Contains("End Wave 2", Play.Run("wait 12"));
		// Only wave 3 takes the bonus: it has not ended after 14.4 s plus the bonus seconds, and
		// it has ended one second later.
		Assert.DoesNotContain("End Wave 3", Play.Run("wait 14.4", "wait " + seconds));
		Assert.Contains("End Wave 3", Play.Run("wait 1"));
	}

	[Fact]
	public void APowerUpPoppedMidEffectRestoresTheWorld()
	{
		Chapter(2, "Button_Savannah", 8);
		Spawner.SpawnPowerUp(PowerUpType.AntiGravity);
		Play.Run("tap AntiGravity", "wait 1");
		Assert.Equal(PowerUpType.AntiGravity, PowerUp.currentPowerUp);
		// Pause and retry while anti-gravity is still running.
		string retry = Play.Run("click Hud_Pause", "click Hud_Retry", "wait 0.5", "screen");

		Assert.DoesNotContain("ANTI-GRAVITY!", retry);
		Assert.Empty(Live<PowerUp>());
		Assert.Equal(PowerUpType.None, PowerUp.currentPowerUp);
		Assert.Equal(1f, GameStatic.GetTimeScale());
		Assert.Equal(-500f, Physics.gravity.y);
		Spawner.SpawnPowerUp(PowerUpType.FreezeTime);
		Spawner.SpawnPowerUp(PowerUpType.AntiGravity);
		// After the retry both one-at-a-time power-ups can start again, so the running-power-up
		// state was reset along with time scale and gravity.
		string again = Play.Run("tap FreezeTime", "tap AntiGravity", "wait 0.1");
		Assert.Contains("PowerUp_Wind", again);
		Assert.Contains("PowerUp_Magnet", again);
	}
}
