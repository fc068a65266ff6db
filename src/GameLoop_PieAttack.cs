/*
 * Pie-cart mode. StartLevel resets the cart, plays its music and shows the chef intro. That board
 * waits for a click and then calls ShowLevelTitle; the title board auto-advances into the wave.
 * StartWave activates and moves the cart, EndWave and ExitLevel stop it, and CleanLevel clears it.
 * OnUpdate only spawns power-ups, under the same wave gates as the level modes.
 */
using UnityEngine;
using GarsaLio;
using BunnyBonker;

public class GameLoop_PieAttack : GameLoop
{
	public tk2dUIItem panel_intro_next;
	public tk2dUIItem panel_title_next;

	public  GameObject panel_intro;
	public GameObject panel_title;
	public  GameObject pieCartRoot;
	public  PieCart pieCart;


	Board boardChefIntro;
	Board boardPieTitle;

	protected override void InitBoards ()
	{
		base.InitBoards ();

		boardChefIntro = new Board (panel_intro_next);
		// With autoNext off, the countdown never runs, so only a click on panel_intro_next
		// advances, and no earlier than 0.6 seconds after the board appears.
		boardChefIntro.autoNext = false;
		boardChefIntro.nextEvent = NextEvent.ShowLevelTitle;
		boardChefIntro.panel = panel_intro;
		boardChefIntro.transitionIn = BunnyBonker.TransitionType.MoveIn;
		boardChefIntro.transitionOut = BunnyBonker.TransitionType.MoveOut;
		boardChefIntro.owner = this;

		boardPieTitle = new Board (panel_title_next);
		boardPieTitle.autoNext = true;
		boardPieTitle.nextEvent = NextEvent.StartWave;
		boardPieTitle.panel = panel_title;
		boardPieTitle.transitionIn = BunnyBonker.TransitionType.ScaleIn;
		boardPieTitle.transitionOut = BunnyBonker.TransitionType.ScaleOut;
		boardPieTitle.owner = this;
	}

	protected override void ResetBoards ()
	{
		base.ResetBoards ();

		// There are no null checks here, so InitBoards must have run first.
		boardChefIntro.Reset ();
		boardPieTitle.Reset ();
	}

	internal override void StartLevel ()
	{
		base.StartLevel ();
		// reset pie cart
		pieCart.Reset ();

		// play music
		MyTools.playMusic (MusicNames.Music_PieAttack);

		// display intro
		boardChefIntro.Show ();
	}

	internal override void ExitLevel ()
	{
		base.ExitLevel ();
		// stop pie
		pieCart.Stop ();
	}

	internal override void CleanLevel ()
	{		
		base.CleanLevel ();
		pieCart.Clean ();
	}

	internal override void StartWave ()
	{
		base.StartWave ();
		pieCartRoot.SetActive (true);
		pieCart.StartMoving ();
	}

	internal override void EndWave ()
	{
		base.EndWave ();
		pieCart.Stop ();
	}

	protected override void OnUpdate ()
	{
		// spawn rockets
		TrySpawnEntity ();
	}

	void TrySpawnEntity ()
	{
		if (!spawnEntities) {
			return;
		}
		if (!waveIsActive) {
			return;
		}
		if (WaveManager.currentWave == null) {
			return;
		}

		// rockets are spawned by pie, we allow PowerUps
		SpawnPowerUP ();
	}

	internal override void ShowLevelTitle ()
	{
		boardPieTitle.Show ();
	}
}
