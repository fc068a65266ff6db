using UnityEngine;
using BunnyBonker;
using Make = global::Build;

/// <summary>
/// The Space chapter scene: the root "Level_03_Space" holding GameLoop_Space (levelId Space), the
/// scene's own 2D camera (MenuManager.LevelLoaded destroys it, the menu's camera stays), a
/// CommonLoader that loads the pools, HUD and boards on top of the menu's resources, the sky, and
/// the shooting stars. Rockets and their riders come from the pools (Pool_Level_03, Entities) and
/// fly under this root; GameLoop_Space needs no spawn hooks or jump masks (empty lists).
/// World: 800 x 480, origin lower-left; lower z is nearer (rockets fly at z 400..750).
/// </summary>
internal static class SpaceScene
{
	internal static GameObject Build()
	{
		GameObject root = Make.Root("Level_03_Space");
		GameLoop_Space loop = Make.Add<GameLoop_Space>(root);
		loop.levelId = LevelEnum.Space;
		loop.spawnerGroup = new GameObject[0];
		loop.jumpMasks = new GameObject[0];

		// The camera a Unity scene carries; the loader destroys it so only the menu's stays.
		Make.Add<tk2dCamera>(Make.Obj("_tk2dCamera", root, 0, 0, -10)).screenExtents = Startup.ScreenExtents;

		// Loads PoolsRoot, Hud and Boards (and finds the menu's resources already there).
		Make.Add<CommonLoader>(Make.Obj("CommonLoader", root)).loadMenu = false;

		// The sky, behind everything.
		Make.Sprite(root, "Space_Background", "space_background", 400, 240).transform.localPosition = new Vector3(400, 240, 1500);

		loop.animators = new global::Animator[] { ShootingStars(root) };
		return root;
	}

	/// <summary>
	/// Shooting stars: a CloudSpawner whose reference sprite is "ShootingStar1", so each cloud it
	/// spawns takes one of ShootingStar1..3 and streaks left across the upper sky, behind the
	/// rockets. The reference sprite is a hidden object of its own: the spawner counts its children.
	/// </summary>
	static CloudSpawner ShootingStars(GameObject root)
	{
		tk2dSprite reference = Make.Sprite(root, "Space_ShootingStarSprite", "ShootingStar1");
		reference.gameObject.SetActive(false);

		CloudSpawner stars = Make.Add<CloudSpawner>(Make.Obj("Space_ShootingStars", root, 0, 480, 950));
		stars.spriteReference = reference;
		stars.density = 5;
		stars.cloudTextures = 3;
		stars.lowestSpawnPoint = 300f;
		stars.useScaling = true;
		stars.scaleOffset = 1f;
		stars.speedOffset = 0.25f;
		stars.useTint = false;
		return stars;
	}
}
