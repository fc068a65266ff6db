/*
 * Spawns rabbits for the bonk level. SpawnEntity picks a random spawner from spawnerGroup, moves
 * it to a random x inside screen margins and refuses positions too close to an existing Bunny. A
 * spawn that goes ahead gets a small z jitter, a check against the jump masks, a SpawnRabbit call
 * and an enemy-counter increment. A false return means nothing spawned this attempt, so the
 * caller's retry logic decides when to try again.
 */
using UnityEngine;
using GarsaLio;
using BunnyBonker;

public class GameLoop_Bonk : GameLoop_Levels
{
	protected override bool SpawnEntity ()
	{
		if (spawnerGroup == null || spawnerGroup.Length < 1) {
			return false;
		}

		// pick a random spawner
		int index = Random.Range (0, spawnerGroup.Length);
		GameObject spawner = spawnerGroup [index];
		return SpawnEntityFromSpawnHook (spawner);
	}

	bool SpawnEntityFromSpawnHook (GameObject spawner)
	{
		EntitySpawnHook spawnHook = spawner.GetComponent<EntitySpawnHook> ();
		Vector3 position = spawner.transform.position;

		// random horizontal position on screen
		float left = ScreenLayout.GetScreenLeft ();
		float right = ScreenLayout.GetScreenRight ();
		// Keeps spawns 75 units in from the left edge and 25 units in from the right edge.
		position.x = Random.Range (left + 75f, right - 25f);

		if (IsRabbitBlockJumping (position)) {
			return false;
		}

		position.z += Random.Range (-5f, 5f);

		bool blockJump = MaskBlockJumping (spawner);
		GizmoScale gizmo = spawner.GetComponent<GizmoScale> ();
		Transform tr = Spawner.SpawnRabbit (spawner.gameObject, position, gizmo.scale, 0);
		if (tr == null) {
			return false;
		}
		Spawner.EnemyCounterAdd ();

		Bunny bunny = tr.GetComponent<Bunny> ();
		bunny.spawnHook = spawnHook;
		if (blockJump) {
			bunny.SetWillJump (false);
		}
		bunny.DecideAction ();
		return true;
	}

	bool IsRabbitBlockJumping (Vector3 position)
	{
		// another rabbit too close horizontally
		foreach (Spawnable spawnable in Spawner.GetSpawned ()) {
			if (spawnable is Bunny) {
				float x = spawnable.transform.position.x;
				// Blocking is strictly within 100 units on x. A bunny at x 300 blocks positions
				// from 200 to 400, with both ends excluded.
				if (position.x < x + 100f && position.x > x - 100f) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The spawner position is moved onto the mask's center z, so only x and y decide overlap. The
	/// first mask that contains it decides the result: a spawner with a smaller z than the mask
	/// center is in front and may jump; one behind it is told not to jump.
	/// </summary>
	bool MaskBlockJumping (GameObject spawner)
	{
		if (jumpMasks != null && jumpMasks.Length > 0) {
			foreach (GameObject mask in jumpMasks) {
				if (mask == null) {
					continue;
				}
				Bounds bounds = mask.collider.bounds;
				Vector3 position = spawner.transform.position;
				position.z = bounds.center.z;
				if (bounds.Contains (position)) {
					// spawner in front of the mask
					if (spawner.transform.position.z < bounds.center.z) {
						return false;
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Picks a random child hook of the group and rejects it if it is already used or more than 375
	/// units from screen center, measured in x and y only. The hook is flagged as used before
	/// SpawnRabbit runs.
	/// </summary>
	bool SpawnEntityFromSpawnGroup (GameObject spawnGroup)
	{
		int index = Random.Range (0, spawnGroup.transform.childCount);
		Transform child = spawnGroup.transform.GetChild (index);
		EntitySpawnHook spawnHook = child.GetComponent<EntitySpawnHook> ();
		if (spawnHook.isUsed) {
			return false;
		}

		// keep spawns close to screen center
		Vector3 center = GetScreenCenter ();
		Vector3 position = child.transform.position;
		center.z = 0;
		position.z = 0;
		float distance = Vector3.Distance (center, position);
		if (distance > 375f) {
			return false;
		}

		bool blockJump = MaskBlockJumping (child.gameObject);
		spawnHook.isUsed = true;
		GizmoScale gizmo = child.GetComponent<GizmoScale> ();
		Transform tr = Spawner.SpawnRabbit (child.gameObject, child.transform.position, gizmo.scale, 0);
		if (tr == null) {
			return false;
		}

		Bunny bunny = tr.GetComponent<Bunny> ();
		bunny.spawnHook = spawnHook;
		if (blockJump) {
			bunny.SetWillJump (false);
		}
		bunny.DecideAction ();
		return true;
	}
}
