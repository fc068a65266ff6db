using UnityEngine;
using BunnyBonker;
using GarsaLio;
using PathologicalGames;
using Make = global::Build;

/// <summary>
/// The scenery of the menu and chapter scenes: what decorates them and moves by itself. Each scene's
/// builder calls its method here once, on its detached root. Animators that a level restarts are added
/// to the loop's animators. Props that appear by themselves come from a pool of the scene's own: a
/// scene object cannot point at the pools CommonLoader makes from PoolsRoot only when the scene
/// wakes. World: 800 x 480, origin lower-left; lower z is nearer.
/// </summary>
internal static class Scenery
{
	/// <summary>
	/// The menu's sky, on the main menu: it leaves with the menus when a chapter is chosen (MenuManager
	/// hides the panel left behind) and comes back with them. The menu scene is kept through level loads.
	/// </summary>
	internal static void Menu(GameObject root, GameObject mainMenu)
	{
		Make.Add<DontDestroyOnLoad>(root);
		CloudSpawner sky = Clouds(mainMenu, "Menu_Sky", 8, 200, 900);
		sky.useTint = true;
		sky.tint1 = new Color(0.9f, 0.95f, 1f, 1f);
	}

	/// <summary>
	/// Savannah: clouds that turn to sunset over each level, a tree in the lower-left corner that
	/// shakes when tapped, a banner towed by the plane, a signpost, a waterhole, the ground's editor
	/// plane and a layout guide seen only in the editor.
	/// </summary>
	internal static void Savannah(GameObject root)
	{
		CloudSpawner clouds = Clouds(root, "Savannah_Clouds", 6, 160, 800);
		clouds.useTint = true;
		clouds.mixOverTime = true;
		clouds.mixLength = 40f;
		clouds.tint1 = Color.white;
		clouds.tint2 = new Color(1f, 0.6f, 0.5f, 1f);
		AddAnimators(root, clouds);

		// The corner sits on the lower-left anchor; the tree's offset and size follow the screen
		// (authored for 1280 x 1024).
		GameObject corner = Make.Obj("Savannah_TreeCorner", root, 0, 0, 35);
		Make.Add<MoveToAnchor>(corner).anchor = Anchor.LowerLeft;
		GameObject treeObject = Make.Sprite(corner, "Savannah_Tree", "Savannah_Tree").gameObject;
		AutoOffsetToScreenSize offset = Make.Add<AutoOffsetToScreenSize>(treeObject);
		offset.localXOffset = 160;
		offset.localYOffset = 256;
		Make.Add<AutoScaleToScreenSize>(treeObject);
		Tree tree = Make.Add<Tree>(treeObject);
		tree.hitZone = Make.Button(treeObject, "Savannah_TreeHitZone", null, 0, 0);

		// The banner follows the plane wherever its animator takes it, trailing behind.
		GameObject banner = Make.Obj("Savannah_PlaneBanner", root);
		Make.Add<ConstrainPosition>(banner).trackMe = root.transform.Find("Plane").gameObject;
		Make.Sprite(banner, "Savannah_PlaneBannerSprite", "Savannah_Banner", -90, 0, 1);

		// The signpost's words are a plain text mesh, tinted by its font colour helper.
		GameObject sign = Make.Obj("Savannah_SignText", root, 720, 120, 45);
		Make.Add<TextMesh>(sign).text = "SAFARI";
		Make.Add<MeshRenderer>(sign);
		ChangeFontColor signColour = Make.Add<ChangeFontColor>(sign);
		signColour.enable = true;
		signColour.color = new Color(0.45f, 0.3f, 0.1f, 1f);

		// The waterhole is a plain mesh coloured by its own material.
		GameObject pond = Make.Obj("Savannah_Pond", root, 560, 40, 8);
		Make.Add<MeshRenderer>(pond);
		Make.Add<ChangeColor>(pond).color = new Color(0.2f, 0.5f, 0.8f, 1f);

		GroundPlane(root);

		GameObject guide = Make.Obj("Savannah_LayoutGuide", root, 400, 240, -50);
		Make.Add<tk2dSlicedSprite>(guide).SetSprite("Editor_LayoutGuide");
		Make.Add<DeactivateOnAwake>(guide);
	}

	/// <summary>
	/// Sea: swells in layers that sway with the parallax controller, the striped lighthouse (a barber
	/// pole: clipped, its stripes panning, its shine turning, with the reveal slider), the flag on the
	/// boat, the ground's editor plane.
	/// </summary>
	internal static void Sea(GameObject root)
	{
		GameObject controller = Make.Obj("Parallax_Controller", root);
		Animator_Wobble sway = Make.Add<Animator_Wobble>(controller);
		sway.maxX = 20;
		sway.maxY = 6;
		sway.minDistanceX = 5;
		sway.minDistanceY = 2;
		Make.Add<GizmoIcon>(controller).icon = Make.Asset<Texture2D>("Gizmo_Parallax");
		AddAnimators(root, sway);
		Swell(root, "Sea_SwellBack", FakeParallax.parallaxLevel.Layer_6, 175, 55);
		Swell(root, "Sea_SwellMiddle", FakeParallax.parallaxLevel.Layer_4, 130, 35);
		Swell(root, "Sea_SwellFront", FakeParallax.parallaxLevel.Layer_2, 80, 12);

		GameObject lighthouse = Make.Obj("Sea_Lighthouse", root, 90, 230, 88);
		Make.Add<MeshRenderer>(lighthouse);
		BarbersPoleClipper clipper = Make.Add<BarbersPoleClipper>(lighthouse);
		clipper.localPos0 = new Vector3(-15, -90, 0);
		clipper.localPos1 = new Vector3(15, 90, 0);
		Make.Add<BarbersPoleGUI>(lighthouse).clipper = clipper;
		BarbersPolePanner stripes = Make.Add<BarbersPolePanner>(Make.Sprite(lighthouse, "Sea_LighthouseStripes", "Lighthouse_Stripes").gameObject);
		stripes.warpDistance = 30;
		stripes.speedScale = 15;
		BarbersPoleRotator shine = Make.Add<BarbersPoleRotator>(Make.Sprite(lighthouse, "Sea_LighthouseShine", "Lighthouse_Shine").gameObject);
		shine.warpDistance = 20;
		shine.speedScale = 30;

		// The flag rides the bobbing boat through its body, in the physics step.
		GameObject flag = Make.Sprite(root, "Sea_BoatFlag", "Sea_Flag").gameObject;
		Rigidbody body = Make.Add<Rigidbody>(flag);
		body.isKinematic = true;
		body.useGravity = false;
		ConstrainPosition ride = Make.Add<ConstrainPosition>(flag);
		ride.trackMe = root.transform.Find("Boat").gameObject;
		ride.fixedUpdate = true;
		ride.useRigidBody = true;

		GroundPlane(root);
	}

	/// <summary>
	/// Pie Attack: flies buzzing about in swarms and steam puffing from the cart. Both spawners ride
	/// the cart's root, which the loop turns on when the wave starts: spawned props go under the
	/// level's root, so they must not spawn before the level is the current one.
	/// </summary>
	internal static void Pie(GameObject root)
	{
		GameObject cartRoot = root.GetComponent<GameLoop_PieAttack>().pieCartRoot;
		AutoSpawner flies = Props(cartRoot, "Pie_Flies", Fly(), 60);
		flies.useCluster = true;
		flies.minCluster = 3;
		flies.maxCluster = 6;
		flies.clusterOffestX = 60;
		flies.clusterOffestY = 30;
		flies.minTime = 3;
		flies.maxTime = 6;
		flies.randomScale = true;
		flies.minScale = 0.5f;
		flies.maxScale = 0.8f;

		AutoSpawner steam = Props(root.GetComponent<GameLoop_PieAttack>().pieCart.gameObject, "Pie_Steam", Steam(), 0);
		steam.useRandomSpawn = false;
		steam.minTime = 1;
		steam.maxTime = 2;
		steam.transform.localPosition = new Vector3(0, 150, -3);
	}

	/// <summary>
	/// A sky of clouds at the screen's top. The reference sprite ("cloud1": clouds take cloud1 to
	/// cloud4; "ShootingStar1" for shooting stars) is an object of its own: the spawner counts its
	/// children as clouds.
	/// </summary>
	internal static CloudSpawner Clouds(GameObject root, string name, int density, float lowest, float z, string sprite = "cloud1")
	{
		tk2dSprite reference = Make.Sprite(root, name + "Sprite", sprite);
		reference.gameObject.SetActive(false);
		CloudSpawner clouds = Make.Add<CloudSpawner>(Make.Obj(name, root, 0, 480, z));
		clouds.spriteReference = reference;
		clouds.density = density;
		clouds.lowestSpawnPoint = lowest;
		return clouds;
	}

	/// <summary>A swell on its holder: the layer snaps to the holder and sways by its parallax factor.</summary>
	static void Swell(GameObject root, string name, FakeParallax.parallaxLevel level, float y, float z)
	{
		GameObject holder = Make.Obj(name + "Holder", root, 400, y, z);
		Make.Add<FakeParallax>(Make.Sprite(holder, name, name).gameObject).parallax = level;
	}

	/// <summary>The editor's marker of the ground line (the ground catcher's top, y 20).</summary>
	static void GroundPlane(GameObject root)
	{
		GizmoPlane plane = Make.Add<GizmoPlane>(root.transform.Find("Ground").gameObject);
		plane.offset_Y = 100;
		plane.icon = Make.Asset<Texture2D>("Gizmo_Plane");
	}

	/// <summary>An AutoSpawner beside the scene's own pool of its prop.</summary>
	static AutoSpawner Props(GameObject parent, string name, GameObject prop, float z)
	{
		SpawnPool pool = Make.Add<SpawnPool>(Make.Obj(name + "Pool", parent));
		pool.poolName = name;
		pool.AddPrefab(prop.transform, 0);
		AutoSpawner spawner = Make.Add<AutoSpawner>(Make.Obj(name, parent, 400, 240, z));
		spawner.spawnPool = pool;
		spawner.spawnMe = prop;
		return spawner;
	}

	/// <summary>A fly buzzing off by its offset, up and to the right.</summary>
	static GameObject Fly()
	{
		GameObject go = Make.Root("Fly");
		AnimatedDecoPath fly = Make.Add<AnimatedDecoPath>(go);
		fly.sprite = Make.Animator(go, null, Make.Clip("FlyBuzz", 12, tk2dSpriteAnimationClip.WrapMode.Loop, 2));
		fly.offsetX = 150;
		fly.offsetY = 60;
		return go;
	}

	/// <summary>A puff of steam, gone when its clip ends.</summary>
	static GameObject Steam()
	{
		GameObject go = Make.Root("Steam");
		Make.Add<AnimatedDeco>(go).sprite = Make.Animator(go, null, Make.Clip("SteamPuff", 12, tk2dSpriteAnimationClip.WrapMode.Once, 4));
		return go;
	}

	/// <summary>Adds to the animators the level restarts each time and stops on clean-up.</summary>
	static void AddAnimators(GameObject root, params global::Animator[] more)
	{
		GameLoop_Levels loop = root.GetComponent<GameLoop_Levels>();
		global::Animator[] all = new global::Animator[loop.animators.Length + more.Length];
		loop.animators.CopyTo(all, 0);
		more.CopyTo(all, loop.animators.Length);
		loop.animators = all;
	}
}
