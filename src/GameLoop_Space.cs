/*
 * Space mode spawns every rocket under the scene root from one fixed point below the screen, and
 * counts each success as an enemy. Each level start also clears the shared AIState_RocketFull
 * spawn layers after the base setup.
 */
using UnityEngine;
using BunnyBonker;

public class GameLoop_Space : GameLoop_Levels
{
	Vector3 spawnPoint = new Vector3 (0, -600, 0);

	protected override void Init ()
	{
		base.Init ();
		// force high-order of apparition
		useFastSpawnFill = true;
	}

	internal override void StartLevel ()
	{
		base.StartLevel ();
		AIState_RocketFull.spawnLayers.Clear ();
	}

	/// <summary>
	/// A null transform means no rocket spawned, and the counter is left unchanged.
	/// </summary>
	protected override bool SpawnEntity ()
	{	
		// single spawn
		Transform tr = Spawner.SpawnRocket (GarsaLio.GameStatic.GetSceneRoot (), 
			               spawnPoint, 1, 0);
		if (tr == null) {		
			return false;
		}
		// add counter
		Spawner.EnemyCounterAdd ();
		return true;
	}
}
