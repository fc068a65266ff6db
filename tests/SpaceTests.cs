using System.Linq;
using UnityEngine;
using Xunit;
using BunnyBonker;

/// <summary>Rockets carrying bunnies across Space, the taps that free and remove them; the rocket's states.</summary>
public class SpaceTests
{
	static Rocket[] Rockets()
	{
		return Spawner.GetSpawned().OfType<Rocket>().ToArray();
	}

	static Bunny Rider(Rocket rocket)
	{
		return rocket.hookEntity.GetComponentInChildren<Bunny>();
	}

	[Fact]
	public void RocketsCarryBunniesUpATapFreesTheRiderAndTheScorePanelEndsTheLevel()
	{
		// Seed 30: the first rider carries a payload and one rider throws (each is left to chance).
		Play.Start(30);
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Space", "wait 7");

		Rocket[] rockets = Rockets();
		Assert.True(rockets.Length >= 3);
		Assert.Equal(rockets.Length, rockets.Select(r => r.transform.position.z).Distinct().Count());
		Assert.All(rockets, r => Assert.True(r.startPos.y < 0 && r.targetPos.y > 480 && Rider(r) != null));
		// A rider threw its payload from its rocket: nobody has been freed yet.
		Assert.Contains(Spawner.GetSpawned().OfType<PayLoad>(), p => p.IsThrowing());

		Bunny rider = Rider(rockets[0]);
		Play.Run("tap Rocket");
		Assert.Equal(AIStatesTypes.RocketEmpty, rockets[0].GetCurrentState().id);
		Assert.True(rockets[0].beltOpen.activeSelf);
		Assert.Equal(AIStatesTypes.Floating, rider.GetCurrentState().id);

		// The freed rider is the only bunny a tap reaches: the others sit behind their rocket's zone.
		int payloads = Spawner.GetSpawned().OfType<PayLoad>().Count();
		Play.Run("tap Bunny");
		Assert.False(rider.hasPayload);
		Assert.Equal(payloads + 1, Spawner.GetSpawned().OfType<PayLoad>().Count());
		Assert.False(rider.rigidbody.useGravity);
		Assert.NotEqual(Vector3.zero, rider.rigidbody.angularVelocity);
		string removed = Play.Run("tap Bunny", "tap Bunny");
		Assert.False(rider.gameObject.activeSelf);
		Assert.Contains("Nothing to tap: Bunny", removed);
		Assert.True(ScoreManager.Instance.GetLevelScore() >= 10);

		// An untouched rocket flies beyond the top and leaves with its rider (no new spawns to reuse them).
		Rocket last = rockets[rockets.Length - 1];
		Bunny lastRider = Rider(last);
		GarsaLio.GameStatic.GetCurrentGameLoop().SpawnEntities(false);
		Vector3 seen = last.transform.position;
		for (int i = 0; i < 60 * 12 && last.gameObject.activeSelf; i++)
		{
			seen = last.transform.position;
			Engine.Step(1);
		}
		Assert.True(seen.y > 480);
		Assert.False(lastRider.gameObject.activeSelf);
		GarsaLio.GameStatic.GetCurrentGameLoop().SpawnEntities(true);

		string end = Play.Run("wait 40", "screen");
		Assert.Contains("End Wave 3", end);
		Assert.Contains("OBJECTIVE 250", end);
		Assert.Contains("RETRY", end);
	}

	[Fact]
	public void ATapEmptiesAFullRocketRemovesAnEmptyOneAndUnderTheMagnetFreesTheRiderFirst()
	{
		Play.Start(2);
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Space", "wait 6");
		Rocket[] rockets = Rockets();
		Bunny firstRider = Rider(rockets[0]);

		Play.Run("tap Rocket");
		Assert.Equal(AIStatesTypes.RocketEmpty, rockets[0].GetCurrentState().id);
		Assert.Null(Rider(rockets[0]));
		int score = ScoreManager.Instance.GetLevelScore();
		Play.Run("tap Rocket");
		Assert.False(rockets[0].gameObject.activeSelf);
		Assert.Equal(score + 50, ScoreManager.Instance.GetLevelScore());

		// Under the magnet every rocket is pulled in with its rider still aboard.
		Spawner.SpawnPowerUp(PowerUpType.AntiGravity);
		Play.Run("tap AntiGravity", "wait 0.3");
		Rocket loaded = rockets[1];
		Bunny rider = Rider(loaded);
		Assert.Equal(AIStatesTypes.RocketAntiGravity, loaded.GetCurrentState().id);
		Assert.True(rider.inAvehicule);
		Assert.Equal(AIStatesTypes.AntiGravity, firstRider.GetCurrentState().id);

		Play.Run("tap Rocket");
		Assert.Equal(AIStatesTypes.RocketAntiGravity, loaded.GetCurrentState().id);
		Assert.Null(Rider(loaded));
		Assert.Equal(AIStatesTypes.AntiGravity, rider.GetCurrentState().id);
		score = ScoreManager.Instance.GetLevelScore();
		Play.Run("tap Rocket");
		Assert.False(loaded.gameObject.activeSelf);
		Assert.Equal(score + 50, ScoreManager.Instance.GetLevelScore());
	}
}
