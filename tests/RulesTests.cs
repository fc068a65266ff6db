/*
 * Checks the wave timer, the score keeping and the difficulty without a chapter scene. Each test
 * calls Fresh.Reset, then builds only the objects it needs (a Timer, a LevelDefenition, a camera),
 * sets WaveManager's static level fields directly and reads the results.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using BunnyBonker;
using GarsaLio;

/// <summary>
/// The rules the game rests on that need no scene: the wave timer, the score keeping and the
/// wave difficulty.
/// </summary>
public class RulesTests
{
	[Fact]
	public void TimerCountsDownEachSecondOnceThenStopsWithTheBonus()
	{
		Fresh.Reset();
		Timer timer = new Timer();
		List<int> seconds = new List<int>();
		int stops = 0;
		// Every TimerUpdate value is recorded in order, and TimerStop calls are counted.
		timer.TimerUpdate += s => seconds.Add(s);
		timer.TimerStop += () => stops++;

		timer.StartTimer(3);
		// The bonus is added right after the start, so it is already counted in the second
		// reported value.
		timer.AddTimeBonus(2);
		Assert.Equal(2, timer.GetBonusTimeLeft());
		// 360 frames: six seconds at the 60 steps a second these loops assume, one more than the
		// five-second total.
		for (int i = 0; i < 60 * 6; i++)
		{
			Engine.Step(1);
			timer.UpdateTimer();
		}

		// The first report is the starting 3 and the second the total 5 after the bonus; then one
		// report per second down to 0, each second reported once.
		Assert.Equal(new List<int> { 3, 5, 4, 3, 2, 1, 0 }, seconds);
		Assert.Equal(1, stops);
		Assert.Equal(0, timer.GetBonusTimeLeft());
	}

	[Fact]
	public void ScoreIsClampedAtZeroAndLevelsAddUpToTheChapter()
	{
		Fresh.Reset();
		ScoreManager scores = ScoreManager.Instance;
		scores.AddToScore(30);
		// 30 − 50 gives 0, not -20.
		scores.AddToScore(-50);
		Assert.Equal(0, scores.GetLevelScore());

		scores.AddToScore(120);
		scores.NewLevel();
		scores.AddToScore(80);
		Assert.Equal(80, scores.GetLevelScore());
		// NewLevel resets the level score but the chapter keeps it: 120 + 80 = 200.
		Assert.Equal(200, scores.GetChapterScore());
	}

	[Fact]
	public void ObjectiveGrowsWithTheLevelNumber()
	{
		Fresh.Reset();
		GameObject root = Engine.NewPrefab("Definitions");
		LevelDefenition definition = (LevelDefenition)root.AddComponent(typeof(LevelDefenition));
		definition.levelId = LevelEnum.Sea;
		definition.objective = 1000;
		definition.objectiveIncrements = 250;
		Engine.AddToScene(root);

		WaveManager.currentLevelName = Level.Sea;
		WaveManager.currentLevelNumber = 3;
		// Level 3 gives 1000 + (3 − 1) × 250 = 1500; level 1 gives the base 1000.
		Assert.Equal(1500, ScoreManager.Instance.GetScoreObjective());
		WaveManager.currentLevelNumber = 1;
		Assert.Equal(1000, ScoreManager.Instance.GetScoreObjective());
	}

	[Fact]
	public void DifficultyFallsPerLevelWithASpeedFloorAndCapsLiveEntities()
	{
		Fresh.Reset();
		GameObject camera = Engine.NewPrefab("_tk2dCamera");
		tk2dCamera camera2d = (tk2dCamera)camera.AddComponent(typeof(tk2dCamera));
		camera2d.screenExtents = Startup.ScreenExtents;
		// The camera with the startup screen extents is in the scene before WaveManager is asked
		// for anything.
		Engine.AddToScene(camera);

		WaveManager.currentLevelNumber = 5;
		WaveManager.Instance.SetDifficultyModifier();
		Assert.Equal(0.8f, WaveManager.difficultyModifier, 3);
		Assert.Equal(0.8f, WaveManager.GetSpeed(), 3);
		Assert.Equal(9, WaveManager.GetMaxEntitiesAlive());

		WaveManager.currentLevelNumber = 30;
		WaveManager.Instance.SetDifficultyModifier();
		// At level 30 the speed stops at 0.4 while the cap rises to 20 live entities, from 9 at
		// level 5.
		Assert.Equal(0.4f, WaveManager.GetSpeed(), 3);
		Assert.Equal(20, WaveManager.GetMaxEntitiesAlive());
	}
}
