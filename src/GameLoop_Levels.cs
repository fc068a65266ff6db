/*
 * Base for modes that play a level as intro, bonk, then waves. InitBoards chains two boards: the
 * level intro hides into ShowBonk, and the bonk board hides into StartWave. StartLevel picks the
 * next music track, fills the wave panel text, enables spawning and shows the intro. OnUpdate then
 * spawns under gates and a rate limit, and subclasses supply the actual spawn through SpawnEntity.
 */
using UnityEngine;
using System.Collections;
using BunnyBonker;

public class GameLoop_Levels : GameLoop
{
	public Animator[] animators; // off screen decos

	public GameObject[] spawnerGroup;
	public GameObject[] jumpMasks; // bushes in front of jump spawners

	Board levelIntro;
	Board levelBonk;
	int currentMusicLoop;
	protected bool startSpawningAtNewlevel;
	protected bool levelIsActive;
	private float timeLastSpawn;
	protected bool useFastSpawnFill = true;

	protected override void InitPanels ()
	{
		base.InitPanels ();
	}

	/// <summary>
	/// The intro auto-advances after the default 3 seconds, or on a click on the wave panel's skip
	/// item. The bonk board appears 0.2 seconds after it is shown and moves to the wave 0.8 seconds
	/// later.
	/// </summary>
	protected override void InitBoards ()
	{
		base.InitBoards ();

		levelIntro = new Board (BoardsManager.Instance.wavePanel.skip);
		levelIntro.autoNext = true;
		levelIntro.nextEvent = NextEvent.ShowBonk;
		levelIntro.panel = BoardsManager.Instance.wave;
		levelIntro.transitionIn = TransitionType.MoveIn;
		levelIntro.transitionOut = TransitionType.MoveOut;
		levelIntro.owner = this;
		levelIntro.playOnShow = SoundNames.Wave_New;

		levelBonk = new Board (BoardsManager.Instance.bonkPanel.skip);
		levelBonk.showDelay = 0.2f;
		levelBonk.autoNext = true;
		levelBonk.autoNextCountdown = 0.8f;
		levelBonk.nextEvent = NextEvent.StartWave;
		levelBonk.panel = BoardsManager.Instance.bonk;
		levelBonk.transitionIn = TransitionType.ScaleIn;
		levelBonk.transitionOut = TransitionType.ScaleOut;
		levelBonk.owner = this;
		levelBonk.playOnShow = SoundNames.Wave_End;
	}

	protected override void ResetBoards ()
	{
		base.ResetBoards ();
		Debug.Log ("RESETIN BOARDS");

		if (levelIntro != null) {
			levelIntro.Reset ();
		}
		if (levelBonk != null) {
			levelBonk.Reset ();
		}
	}

	internal override void NewGame ()
	{
		currentMusicLoop = 0;
		levelIsActive = false;
		base.NewGame ();
	}

	internal override void StartLevel ()
	{
		base.StartLevel ();

		Debug.Log ("START LEVEL");
		// play music appropriate to running level
		currentMusicLoop++;
		int count = LevelTemplates.GetCurrentLevel ().musics.Length;
		if (currentMusicLoop > count) {
			currentMusicLoop = 1;
		}
		MusicNames music = LevelTemplates.GetCurrentLevel ().musics [currentMusicLoop - 1];
		MyTools.playMusic (music);

		// start animation decorations
		LaunchAnimationDecos ();

		// reset spawner
		Spawner.ResetEnemyCounter ();

		WavePanel panel = BoardsManager.Instance.wavePanel;

		// update panel for actual level title
		panel.textLevel.text = "LEVEL " + WaveManager.currentLevelNumber;
		panel.textLevel.Commit ();

		// update panel for actual level score
		panel.textObjective.text = ScoreManager.Instance.GetScoreObjective () + " POINTS!";
		panel.textObjective.Commit ();

		// mutex
		spawnEntities = true;
		levelIsActive = true;

		// display Level X & Points Y!
		levelIntro.Show ();
	}

	internal override void EndLevel ()
	{
		base.EndLevel ();
		levelIsActive = false;
	}

	/// <summary>
	/// Kills the tweens that LaunchAnimationDecos started on the decorations, and closes the level
	/// gate used when startSpawningAtNewlevel is set.
	/// </summary>
	internal override void CleanLevel ()
	{
		base.CleanLevel ();

		// tweens off
		foreach (Animator animator in animators) {
			if (animator != null) {
				Go.killAllTweensWithTarget (animator.gameObject.transform);
			}
		}

		// mutex
		levelIsActive = false;

		Spawner.ResetEnemyCounter ();
	}


	protected override void OnUpdate ()
	{
		// spawn entities
		TrySpawnEntity ();
	}

	void TrySpawnEntity ()
	{
		if (!spawnEntities) {
			return;
		}
		// startSpawningAtNewlevel chooses the gate. When set, spawning runs for the whole active
		// level; otherwise it needs an active wave and a current wave template.
		if (startSpawningAtNewlevel) {
			if (!levelIsActive) {
				return;
			}
		} else { 
			if (!waveIsActive) {
				return;
			}
			if (WaveManager.currentWave == null) {
				return;
			}
		}

		// Protect from spawning at the end, ending in a Bonk location with empty gift
		if (WaveManager.currentWaveNumber >= totalWaves) {
			if (GetTimeLeft () < 1.5f) {
				return;
			}
		}

		// Add rabbit/rocket spawn
		SpawnBunny ();
		SpawnPowerUP ();
	}

	void SpawnBunny ()
	{
		int maxEntitiesAlive = GetMaxEntitiesAlive ();
		int enemyCount = Spawner.GetTotalEnemies ();

		if (enemyCount >= maxEntitiesAlive) {
			return;
		}

		float interval = 0;
		// The interval grows with how full the field is. With a cap of 8, 2 alive and a 4 second
		// interval, the factor is 0.25 and the wait is 1 second. With nothing alive it becomes 0,
		// which the 0.1 floor raises.
		if (useFastSpawnFill) {
			// fill ASAP then use the actual duration
			float factor = (float)Spawner.GetTotalEnemies () / maxEntitiesAlive;
			interval = factor * WaveManager.GetSpawningInterval ();
		} else {
			interval = WaveManager.GetSpawningInterval ();
		}

		if (interval < 0.1f) {
			interval = 0.1f;
		}
		if (Time.time - timeLastSpawn < interval) {
			return;
		}
		// The timestamp is taken before SpawnEntity, so a failed attempt still waits a full
		// interval.
		timeLastSpawn = Time.time;

		SpawnEntity ();
	}

	protected virtual int GetMaxEntitiesAlive ()
	{
		return WaveManager.GetMaxEntitiesAlive ();
	}

	/* Spawn a rabbit at a random chosen spawner that will not overlap last spawned rabbit */
	protected System.Collections.IEnumerator SpawnEntityLoop ()
	{
		Spawner.EnemyCounterAdd ();

		while (true) {
			if (!spawnEntities) {
				break;
			}
			if (!waveIsActive) {
				break;
			}

			// Select Spawn and spawn entity
			if (SpawnEntity ()) {
				break;
			}	

			yield return new WaitForSeconds (0.01f);

		}


		yield return null;
	}

	protected virtual bool SpawnEntity ()
	{
		// abstract
		return false;
	}

	internal override void ShowBonk ()
	{
		levelBonk.Show ();
	}

	/// <summary>
	/// Each non-null decoration animator is reset before it animates again, so it restarts from its
	/// initial state on every level.
	/// </summary>
	protected virtual void LaunchAnimationDecos ()
	{
		// reset and re-update off-screen decos
		foreach (Animator animator in animators) {
			if (animator == null) {
				continue;
			}
			animator.Reset ();
			animator.Animate ();
		}
	}
}
