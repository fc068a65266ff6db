using UnityEngine;
using BunnyBonker;

/// <summary>
/// The Savannah and Sea chapter scenes (GameLoop_Bonk, gravity). The root, named after the level, holds
/// the loop and what it binds: the spawn hooks (spawnerGroup), the masks in front of some hooks
/// (jumpMasks), the animated decorations (animators); besides them the ground catcher where payloads
/// land, the scene's own 2D camera (MenuManager destroys it when the level loads) and the CommonLoader
/// that loads the game resources on top of the menu's. World: 800 x 480, origin lower-left; lower z is
/// nearer the camera.
/// </summary>
internal static class BonkScenes
{
	/// <summary>A row of bunnies: where they hide, how big they are, how high they peek and jump.</summary>
	struct Row
	{
		internal string name;
		internal float y, z, scale, peek, jumpMin, jumpMax;

		internal Row(string name, float y, float z, float scale, float peek, float jumpMin, float jumpMax)
		{
			this.name = name;
			this.y = y;
			this.z = z;
			this.scale = scale;
			this.peek = peek;
			this.jumpMin = jumpMin;
			this.jumpMax = jumpMax;
		}
	}

	internal static GameObject Savannah()
	{
		GameObject root = Chapter(LevelEnum.Savannah,
			new Row("SpawnHook_Front", 70, 10, 1.0f, 90, 210, 320),
			new Row("SpawnHook_Bush", 100, 20, 0.9f, 80, 205, 290),
			new Row("SpawnHook_Middle", 125, 30, 0.8f, 70, 200, 260),
			new Row("SpawnHook_Back", 150, 40, 0.7f, 60, 200, 240));
		GameLoop_Bonk loop = root.GetComponent<GameLoop_Bonk>();

		// The bush hides the bunnies of the hook behind it: they never jump. The rock stands behind the
		// front hook, whose bunnies still jump.
		loop.jumpMasks = new GameObject[]
		{
			Mask(root, "Bush", "Savannah_Bush", 400, 100, 15, 260, 40),
			Mask(root, "Rock", "Savannah_Rock", 400, 70, 25, 200, 30)
		};

		// The sun's rays sway, a plane crosses the sky from off screen, a butterfly flutters about.
		Animator_Rotate sun = Build.Add<Animator_Rotate>(Build.Sprite(root, "Sun", "Savannah_Sun", 690, 410, 90).gameObject);
		Simple(sun, 0, 0, 12, 3f, GoEaseType.QuadInOut, 0, true, false);
		Animator_Translate plane = Build.Add<Animator_Translate>(Build.Sprite(root, "Plane", "Savannah_Plane", -120, 380, 80).gameObject);
		Simple(plane, 1040, 20, 0, 14f, GoEaseType.Linear, 2f, false, true);
		Animator_Wobble butterfly = Build.Add<Animator_Wobble>(Build.Sprite(root, "Butterfly", "Savannah_Butterfly", 150, 230, 5).gameObject);
		Wobble(butterfly, 30, 20, 10, 8);
		loop.animators = new Animator[] { sun, plane, butterfly };
		Scenery.Savannah(root);
		return root;
	}

	internal static GameObject Sea()
	{
		GameObject root = Chapter(LevelEnum.Sea,
			new Row("SpawnHook_Front", 65, 10, 1.0f, 85, 210, 320),
			new Row("SpawnHook_Wave", 95, 20, 0.9f, 75, 205, 290),
			new Row("SpawnHook_Middle", 120, 30, 0.8f, 65, 200, 260),
			new Row("SpawnHook_Back", 145, 40, 0.7f, 55, 200, 240));
		GameLoop_Bonk loop = root.GetComponent<GameLoop_Bonk>();

		// A breaking wave in front of one hook keeps its bunnies in the water; the buoy stands behind the
		// front hook.
		loop.jumpMasks = new GameObject[]
		{
			Mask(root, "Wave", "Sea_Wave", 400, 95, 15, 300, 40),
			Mask(root, "Buoy", "Sea_Buoy", 400, 65, 25, 160, 30)
		};

		// The boat bobs on the horizon, a seagull crosses the sky, the lighthouse beam sweeps.
		Animator_Wobble boat = Build.Add<Animator_Wobble>(Build.Sprite(root, "Boat", "Sea_Boat", 600, 190, 60).gameObject);
		Wobble(boat, 12, 6, 4, 2);
		Animator_Translate gull = Build.Add<Animator_Translate>(Build.Sprite(root, "Seagull", "Sea_Seagull", 920, 400, 70).gameObject);
		Simple(gull, -1060, -30, 0, 12f, GoEaseType.Linear, 1f, false, true);
		Animator_Rotate beam = Build.Add<Animator_Rotate>(Build.Sprite(root, "LighthouseBeam", "Sea_LighthouseBeam", 90, 330, 85).gameObject);
		Simple(beam, 0, 0, 40, 4f, GoEaseType.QuadInOut, 0, true, false);
		loop.animators = new Animator[] { boat, gull, beam };
		Scenery.Sea(root);
		return root;
	}

	/// <summary>
	/// The root shared by both chapters: GameLoop_Bonk for the level (with the scene camera and the
	/// CommonLoader), its spawn hooks and the ground catcher.
	/// </summary>
	static GameObject Chapter(LevelEnum level, params Row[] rows)
	{
		GameLoop_Bonk loop = ChapterScenes.Root<GameLoop_Bonk>(level);
		GameObject root = loop.gameObject;

		GameObject spawners = Build.Obj("Spawners", root);
		loop.spawnerGroup = new GameObject[rows.Length];
		for (int i = 0; i < rows.Length; i++)
			loop.spawnerGroup[i] = Hook(spawners, rows[i]);

		Ground(root);
		return root;
	}

	/// <summary>
	/// A spawn hook: bunnies appear at its height (at a random x) and take its scale. Its children, in
	/// the hook's own space as the bunny is, give the peek height and the jump range. A preview sprite
	/// shows the bunny's size in the editor (GizmoScale) and is hidden when play starts.
	/// </summary>
	static GameObject Hook(GameObject parent, Row row)
	{
		GameObject go = Build.Obj(row.name, parent, 400, row.y, row.z);
		EntitySpawnHook hook = Build.Add<EntitySpawnHook>(go);
		hook.PeekTo = Build.Obj("PeekTo", go, 0, row.peek);
		hook.JumpMin = Build.Obj("JumpMin", go, 0, row.jumpMin);
		hook.JumpMax = Build.Obj("JumpMax", go, 0, row.jumpMax);
		GizmoScale gizmo = Build.Add<GizmoScale>(go);
		gizmo.scale = row.scale;
		gizmo.linkScale = new GameObject[] { Build.Sprite(go, row.name + "_Preview", "Bunny_Preview").gameObject };
		return go;
	}

	/// <summary>A scenery piece in front of hooks: its box (x, y centre, width, height) is what GameLoop_Bonk tests.</summary>
	static GameObject Mask(GameObject root, string name, string sprite, float x, float y, float z, float width, float height)
	{
		GameObject go = Build.Sprite(root, name, sprite, x, y, z).gameObject;
		Build.Box(go, width, height);
		return go;
	}

	/// <summary>
	/// The ground: a trigger below the hooks, as wide as the despawn margins and deep enough for every
	/// layer, whose top is at y 20. Payloads that fall into it explode on the ground.
	/// </summary>
	static void Ground(GameObject root)
	{
		GameObject go = Build.Obj("Ground", root, 400, -80, 0);
		BoxCollider box = Build.Box(go, 2400, 200, true);
		box.size = new Vector3(2400, 200, 4000);
		SpawnableCatcher catcher = Build.Add<SpawnableCatcher>(go);
		catcher.action = CatcherAction.Explode;
		catcher.filter = new SpawnableType[] { SpawnableType.Payload };
	}

	static void Simple(Animator_Simple a, float offsetX, float offsetY, float offsetZ, float duration, GoEaseType ease,
		float delay, bool bounce, bool loop)
	{
		a.offsetX = offsetX;
		a.offsetY = offsetY;
		a.offsetZ = offsetZ;
		a.duration = duration;
		a.easeType = ease;
		a.delay = delay;
		a.bounce = bounce;
		a.loop = loop;
	}

	/// <summary>Wanders within maxX, maxY of its start, each hop at least minDistance away.</summary>
	static void Wobble(Animator_Wobble a, float maxX, float maxY, float minDistanceX, float minDistanceY)
	{
		a.maxX = maxX;
		a.maxY = maxY;
		a.minDistanceX = minDistanceX;
		a.minDistanceY = minDistanceY;
	}
}
