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
		GameLoop_Space loop = ChapterScenes.Root<GameLoop_Space>(LevelEnum.Space);
		GameObject root = loop.gameObject;
		loop.spawnerGroup = new GameObject[0];
		loop.jumpMasks = new GameObject[0];

		// The sky, behind everything.
		Make.Sprite(root, "Space_Background", "space_background", 400, 240, 1500);

		loop.animators = new global::Animator[] { ShootingStars(root) };
		return root;
	}

	/// <summary>
	/// Shooting stars: a CloudSpawner whose reference sprite is "ShootingStar1", so each cloud it
	/// spawns takes one of ShootingStar1..3 and streaks left across the upper sky, behind the
	/// rockets.
	/// </summary>
	static CloudSpawner ShootingStars(GameObject root)
	{
		CloudSpawner stars = Scenery.Clouds(root, "Space_ShootingStars", 5, 300, 950, "ShootingStar1");
		stars.cloudTextures = 3;
		stars.speedOffset = 0.25f;
		return stars;
	}
}
