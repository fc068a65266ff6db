using PathologicalGames;
using UnityEngine;
using BunnyBonker;

/// <summary>
/// The pool resources CommonLoader loads: PoolMenu (the menu's cloud pool) and PoolsRoot (the game's
/// pools). Each SpawnPool lists prefabs kept under detached roots, spawned by the names Spawner and the
/// game's spawners ask for. Art is blank: sprites carry a name, animators carry the clips the game plays.
/// </summary>
internal static class PoolResources
{
	/// <summary>The menu's pool: the clouds CloudSpawner drifts across the sky.</summary>
	internal static GameObject PoolMenu()
	{
		GameObject root = Build.Root("PoolMenu");
		Pool(root, Constants.PoolMenu, Cloud("cloud1"));
		return root;
	}

	/// <summary>The game's pools, loaded on top of the menu by each chapter's CommonLoader.</summary>
	internal static GameObject PoolsRoot()
	{
		GameObject root = Build.Root("PoolsRoot");
		Pool(root, Constants.PoolEntities, Bunny(), PowerUp<Clock>("Clock", "PowerUp_Clock"),
			PowerUp<FreezeTime>("FreezeTime", "PowerUp_Freeze"), PowerUp<AntiGravity>("AntiGravity", "PowerUp_Magnet"));
		Pool(root, Constants.PoolPayloads, Payload(), Target());
		Pool(root, Constants.PoolBonus, Bonus());
		Pool(root, Constants.PoolFx, SpriteFx(), AnimatedSpriteFx(), ParticleFx("CFXM_TextBoom_LG", 0.8f),
			ParticleFx("CFXM_Hit_LG", 0.5f));
		Pool(root, Constants.Pool_Level_03, Rocket(), Cloud("ShootingStar1"));
		return root;
	}

	/// <summary>A SpawnPool registered under poolName, holding the given prefabs (no limit on instances).</summary>
	static SpawnPool Pool(GameObject parent, string poolName, params GameObject[] prefabs)
	{
		SpawnPool pool = Build.Add<SpawnPool>(Build.Obj(poolName, parent));
		pool.poolName = poolName;
		foreach (GameObject prefab in prefabs)
			pool.AddPrefab(prefab.transform, 0);
		return pool;
	}

	// ---------------------------------------------------------------- entities

	/// <summary>
	/// The bunny: body root (shaken on a hit) with the static and animated body, decorations, lifesaver,
	/// hat hook, payload hook (the payload it carries, static or animated) and the two hands; the tap zone;
	/// a kinematic rigidbody and a sphere collider the ground catchers and physics see.
	/// </summary>
	static GameObject Bunny()
	{
		GameObject go = Build.Root(Constants.PoolPrefabBunny);
		Bunny bunny = Build.Add<Bunny>(go);
		Body(go, 40);
		go.tag = "Target";	// explosions push it (HelperPhysic.ApplyExplosionForce)

		GameObject root = Build.Obj("Root", go);
		bunny.root = root;
		bunny.sprite_DecorationBack = Build.Sprite(root, "Sprite_DecorationBack", "Deco_Back", 0, 0, 2);
		bunny.Sprite_Bunny = Build.Sprite(root, "Sprite_Bunny", "Bunny_Idle");
		GameObject animated = Build.Obj("AnimatedSprite", root, 0, 0, -1);
		bunny.animatedSprite = Build.Animator(animated, "Bunny_Iddle_01",
			Build.Clip("BunnyIddle", 6, tk2dSpriteAnimationClip.WrapMode.Loop, 2),
			Build.Clip("BunnyHit", 12, tk2dSpriteAnimationClip.WrapMode.Once, 3));
		bunny.sprite_DecorationFront = Build.Sprite(root, "Sprite_DecorationFront", "Deco_Front", 0, 0, -2);
		bunny.LifeSaver = Build.Sprite(root, "LifeSaver", "LifeSaver", 0, -30, -3).gameObject;

		bunny.Hook_Hat = Build.Obj("Hook_Hat", root, 0, 55, -4);
		bunny.Hat = Build.Obj("Hat", bunny.Hook_Hat);
		bunny.Sprite_Hat = Build.Sprite(bunny.Hat, "Sprite_Hat", "Hat");

		bunny.Hook_Payload = Build.Obj("Hook_Payload", root, 0, -47, -8);
		bunny.Payload = Build.Obj("Payload", bunny.Hook_Payload);
		// No sprite until a payload is picked: a payload thrown from a bunny that never held a static one
		// then takes its definition's own texture.
		bunny.spritePayload = Build.Add<tk2dSprite>(Build.Obj("Sprite_Payload", bunny.Payload));
		bunny.spritePayloadAnimated = Build.Animator(Build.Obj("Sprite_PayloadAnimated", bunny.Payload), null, PayloadClips());

		bunny.Hands = Build.Obj("Hands", root, 0, 0, -9);
		bunny.Left_Hand = Build.Animator(Build.Obj("Left_Hand", bunny.Hands, -25, -35), "Arm_Hold",
			Build.Clip("Arm_Throw", 12, tk2dSpriteAnimationClip.WrapMode.Once, 3));
		bunny.Right_Hand = Build.Animator(Build.Obj("Right_Hand", bunny.Hands, 25, -35), "Arm_Hold",
			Build.Clip("Arm_Throw", 12, tk2dSpriteAnimationClip.WrapMode.Once, 3));

		bunny.hitZone = Build.Add<tk2dUIItem>(Build.Obj("HitZone", go, 0, 0, -20));
		bunny.textureIdle = Build.Asset<Texture>("Bunny_Idle");
		bunny.textureIdleNoArms = Build.Asset<Texture>("Bunny_Idle_NoArms");
		// Only their names are read (payloads are spawned by definition name): references to definitions
		// kept out of the scene, so they never register over the real ones.
		bunny.lifeSaverDefenition = DefinitionResources.PayloadRef("LifeSaver");
		bunny.bonusDrop = DefinitionResources.PayloadRef("Diamond");
		return go;
	}

	/// <summary>
	/// A power-up flying across the screen: the sprite it hides when tapped and its tap zone.
	/// </summary>
	static GameObject PowerUp<T>(string name, string spriteName) where T : PowerUp
	{
		GameObject go = Build.Root(name);
		T powerUp = Build.Add<T>(go);
		powerUp.sprite = Build.Sprite(go, "Sprite", spriteName).gameObject;
		powerUp.zoneHit = Build.Add<tk2dUIItem>(Build.Obj("ZoneHit", go, 0, 0, -10));
		return go;
	}

	/// <summary>
	/// The space rocket: a scaling node (its width) holding the body (sprite and renderer), the closed
	/// and open belt and the rocket's tap zone; the hook the rider sits on, and the rider's tap zone.
	/// </summary>
	static GameObject Rocket()
	{
		GameObject go = Build.Root("Rocket");
		Rocket rocket = Build.Add<Rocket>(go);
		rocket.scalingNode = Build.Obj("ScalingNode", go);
		GameObject body = Build.Sprite(rocket.scalingNode, "RocketBody", "Rocket_Body").gameObject;
		Build.Add<MeshRenderer>(body);
		rocket.rocketBody = body;
		rocket.belt = Build.Sprite(rocket.scalingNode, "Belt", "Rocket_Belt", 0, 30, -6).gameObject;
		rocket.beltOpen = Build.Sprite(rocket.scalingNode, "BeltOpen", "Rocket_Belt_Open", 0, 30, -6).gameObject;
		rocket.zoneHit_Rocket = Build.Add<tk2dUIItem>(Build.Obj("ZoneHit_Rocket", rocket.scalingNode, 0, 0, -10));
		// Only the rider goes under the hook: the rocket counts its children to know if it has one.
		rocket.hookEntity = Build.Obj("HookEntity", go, 0, 40, -5);
		// Its zone lies in front of the rider's own: a tap on a rider opens the belt.
		rocket.zoneHit_Load = Build.Add<tk2dUIItem>(Build.Obj("ZoneHit_Load", go, 0, 60, -30));
		Build.Box(rocket.zoneHit_Load.gameObject, 100, 100);
		return go;
	}

	// ---------------------------------------------------------------- payloads

	/// <summary>
	/// The payload: a shake root holding the static sprite and the animated one, its tap zone, and the
	/// rigidbody and collider it falls and lands with.
	/// </summary>
	static GameObject Payload()
	{
		GameObject go = Build.Root("Payload");
		PayLoad payload = Build.Add<PayLoad>(go);
		Body(go, 30);
		go.tag = "Target";	// explosions push it (HelperPhysic.ApplyExplosionForce)
		payload.shakeRoot = Build.Obj("ShakeRoot", go);
		payload.sprite = Build.Sprite(payload.shakeRoot, "Sprite", "Payload");
		payload.spriteObject = payload.sprite.gameObject;
		payload.animatedSpriteObject = Build.Obj("AnimatedSprite", payload.shakeRoot);
		payload.animatedSprite = Build.Animator(payload.animatedSpriteObject, null, PayloadClips());
		payload.tapDetector = Build.Add<tk2dUIItem>(Build.Obj("TapDetector", go, 0, 0, -10));
		return go;
	}

	/// <summary>The clips of animated payloads (HelperAnimate.GetAnimationName).</summary>
	static tk2dSpriteAnimationClip[] PayloadClips()
	{
		tk2dSpriteAnimationClip.WrapMode loop = tk2dSpriteAnimationClip.WrapMode.Loop;
		return new[]
		{
			Build.Clip("BombIgnited", 10, loop, 2),
			Build.Clip("BirdFlap", 10, loop, 4),
			Build.Clip("PigFly", 10, loop, 4),
			Build.Clip("PayloadRocket", 12, loop, 2),
			Build.Clip("PayloadPlasma", 12, loop, 3)
		};
	}

	/// <summary>The marker that follows a thrown payload and blinks before impact.</summary>
	static GameObject Target()
	{
		GameObject go = Build.Root("Target");
		Target target = Build.Add<Target>(go);
		target.sprite = Build.Sprite(go, "Sprite", "Target");
		target.defaultColor = new Color(1, 1, 1, 1);
		target.blinkColor = new Color(1, 0, 0, 1);
		return go;
	}

	// ---------------------------------------------------------------- bonus and fx

	/// <summary>The score (or bonus time) pop-up: its text and the background it hides.</summary>
	static GameObject Bonus()
	{
		GameObject go = Build.Root("Bonus");
		Bonus bonus = Build.Add<Bonus>(go);
		tk2dSlicedSprite background = Build.Add<tk2dSlicedSprite>(Build.Obj("Background", go, 0, 0, 1));
		background.SetSprite("Bonus_Background");
		background.dimensions = new Vector2(120, 50);
		bonus.background = background;
		bonus.text = Build.Text(go, "BonusText");
		return go;
	}

	/// <summary>A still effect (fish slap, toaster zap): its sprite gets the effect's name.</summary>
	static GameObject SpriteFx()
	{
		GameObject go = Build.Root("FX_Sprite");
		SpriteFx fx = Build.Add<SpriteFx>(go);
		fx.sprite = Build.Sprite(go, "Sprite", "FX_fish_splat");
		return go;
	}

	/// <summary>An animated effect: one clip, played once, per effect Spawner names.</summary>
	static GameObject AnimatedSpriteFx()
	{
		GameObject go = Build.Root(Constants.PoolPrefabFXanimatedSprite);
		AnimatedSpriteFx fx = Build.Add<AnimatedSpriteFx>(go);
		tk2dSpriteAnimationClip.WrapMode once = tk2dSpriteAnimationClip.WrapMode.Once;
		fx.sprite = Build.Animator(Build.Obj("Sprite", go), null,
			Build.Clip("Smoke_Puff", 15, once, 5),
			Build.Clip("Smoke_Puff_Magic", 15, once, 5),
			Build.Clip("Egg_Splat", 15, once, 4),
			Build.Clip("PieSplat", 15, once, 4),
			Build.Clip("PieSplatGround", 15, once, 4),
			Build.Clip("FxZap", 15, once, 4),
			Build.Clip("FxPlasma", 15, once, 4));
		return go;
	}

	/// <summary>A particle burst (boom, hit) that returns to the pool once its particles are done.</summary>
	static GameObject ParticleFx(string name, float duration)
	{
		GameObject go = Build.Root(name);
		Build.Add<ParticleFx>(go);
		ParticleSystem particles = Build.Add<ParticleSystem>(go);
		particles.duration = duration;
		return go;
	}

	/// <summary>A cloud (or shooting star) drifting left; its own sprite gets a numbered cloud texture.</summary>
	static GameObject Cloud(string spriteName)
	{
		GameObject go = Build.Root("Cloud");
		Build.Add<Cloud>(go);
		Build.Add<tk2dSprite>(go).SetSprite(spriteName);
		return go;
	}

	// ---------------------------------------------------------------- parts

	/// <summary>The kinematic rigidbody and sphere collider of a physical entity (Spawnable scales the radius).</summary>
	static void Body(GameObject go, float radius)
	{
		Rigidbody body = Build.Add<Rigidbody>(go);
		body.isKinematic = true;
		body.useGravity = false;
		SphereCollider collider = Build.Add<SphereCollider>(go);
		collider.radius = radius;
	}
}
