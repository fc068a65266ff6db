/*
 * Builds the definition prefabs as plain data, each under a detached root from Build.Root:
 * payloads, chapters, waves and the sound manager. Payloads come from AddPayloads, which makes
 * every definition under a given root and returns them keyed by name; PayloadDefenitions,
 * PayloadRef and WaveDefenitions each call it on a root of their own, so each gets a separate set
 * of objects. Payload and Chapter first write a full set of defaults, and the lines after them
 * overwrite only what differs, so each override must come after its default. Wave, Challenge and
 * Chances fill in the wave definitions, and SoundManager builds one blank clip for each AudioClip
 * field of SoundData by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BunnyBonker;

/// <summary>
/// The definition prefabs CommonLoader loads: payloads, chapters (levels), waves, and the sound
/// manager with its audio controller. Plain data, as a designer would have set it in the editor.
/// Payloads are one "Payload" pool prefab each; their kind is the PayloadDefinition's object name.
/// </summary>
internal static class DefinitionResources
{
	// ============================================================================ //
	// Payloads
	// ============================================================================ //

	/// <summary>One child per payload; each PayloadDefinition registers itself by its object name on Awake.</summary>
	internal static GameObject PayloadDefenitions()
	{
		// Build.Root keeps this tree out of the scene until it is instantiated.
		GameObject root = Build.Root("PayloadDefenitions");
		// The dictionary AddPayloads returns is dropped here, because the child objects alone
		// carry the definitions in this prefab.
		AddPayloads(root);
		return root;
	}

	/// <summary>
	/// A payload definition other prefabs can point at (Bunny.bonusDrop, Bunny.lifeSaverDefenition,
	/// PieCart.throwThis, a wave's lists): it sits on a detached object that never wakes, so it does
	/// not register again; the game reads only its name and looks the real one up by it.
	/// </summary>
	internal static PayloadDefinition PayloadRef(string name)
	{
		// Each call builds a complete new set of payloads under a new "PayloadRefs" root and
		// returns one of them. The rest stay on that root, so two calls for the same name give two
		// different objects.
		Dictionary<string, PayloadDefinition> all = AddPayloads(Build.Root("PayloadRefs"));
		PayloadDefinition found;
		// An unknown name throws here rather than handing a null reference to the prefab being
		// built.
		if (!all.TryGetValue(name, out found))
			throw new ArgumentException("No payload named " + name);
		return found;
	}

	private static Dictionary<string, PayloadDefinition> AddPayloads(GameObject root)
	{
		// Payload stores each definition under its name, and Children later looks up earlier
		// entries by name. So a child payload must be defined above its parent, as Carrot is above
		// Plant, and a repeated name would replace the earlier entry.
		Dictionary<string, PayloadDefinition> all = new Dictionary<string, PayloadDefinition>();
		PayloadDefinition p;

		// ---- Savannah ----
		p = Payload(all, root, "Bomb", StatEnum.Bomb, 15, SoundNames.BombStop);
		p.isAnimated = true;
		p.anim = AnimNames.BombIgnited;
		// Thrown must follow Payload, whose throw defaults it overwrites. The Bomb becomes
		// throwable with a scoreOnExplode of -20, a negative value, while the Egg below gets 15.
		Thrown(p, ActionAfterThrow.Explode, -20, FxNames.Boom, SoundNames.BombExplode);
		// Neither Thrown nor Payload sets a ground effect (Payload leaves it at FxNames.None), so
		// it is set on its own line after them.
		p.fx_explodeGround = FxNames.Boom;
		p.applyExplosionForce = true;

		p = Payload(all, root, "Egg", StatEnum.Egg, 0, SoundNames.EggCrack);
		Thrown(p, ActionAfterThrow.Stick, 15, FxNames.EggSplatter, SoundNames.EggSplat);
		p.explodeOnTouch = true;
		p.fx_explodeGround = FxNames.EggSplatter;

		p = Payload(all, root, "Bird", StatEnum.Bird, 20, SoundNames.ChickBaby);
		p.isAnimated = true;
		p.anim = AnimNames.BirdFlap;
		Thrown(p, ActionAfterThrow.Explode, -10, FxNames.Hit, SoundNames.Boing);
		// Bird and Pig both set throwOnDrop and turn off rotation after Thrown; Payload defaults
		// these to false and true.
		p.throwOnDrop = true;
		p.isRotatingOnThrow = false;

		p = Payload(all, root, "Coffee", StatEnum.Coffee, 10, SoundNames.Spray);
		Thrown(p, ActionAfterThrow.Stick, 0, FxNames.Hit, SoundNames.None);
		p.isRotatingOnThrow = false;
		p.startZrotation = -15f;

		// Carrot has three texture variants, Carrot1 being the first. With no Thrown call it stays
		// unthrowable, yet it gets scoreOnExplode 5 and its own explosion effect and sound
		// directly.
		p = Payload(all, root, "Carrot", StatEnum.Carrot, 0, SoundNames.None, "Carrot1", 3);
		p.explodeOnTouch = true;
		p.scoreOnExplode = 5;
		p.fx_explode = FxNames.SmokePuff;
		p.sound_explode = SoundNames.Chop;

		p = Payload(all, root, "Plant", StatEnum.Plant, 10, SoundNames.Pop1);
		p.hitPoints = 2;
		// The Plant takes two hits and, tapped away, bursts into carrots; with minDrop 2 and
		// maxDrop 5 Random.Range gives 2, 3 or 4.
		Children(p, 2, 5, all["Carrot"]);

		p = Payload(all, root, "DinoHead", StatEnum.DinoHead, 15, SoundNames.Punch);
		p.useGround = true;
		p.fx_explodeGround = FxNames.Hit;
		// Reassigning p drops the local reference to DinoHead, which stays reachable through the
		// all dictionary for the skull's children.
		p = Payload(all, root, "DinoJaw", StatEnum.DinoJaw, 15, SoundNames.Punch);
		p.useGround = true;
		p.fx_explodeGround = FxNames.Hit;
		p = Payload(all, root, "DinoSkull", StatEnum.DinoSkull, 30, SoundNames.Chop);
		p.hitPoints = 3;
		p.fx_removed = FxNames.Hit;
		p.applyExplosionForce = true;
		// With minDrop 1 and maxDrop 2 the skull always drops exactly one DinoHead and one
		// DinoJaw, since the upper bound of the int range is excluded.
		Children(p, 1, 2, all["DinoHead"], all["DinoJaw"]);

		p = Payload(all, root, "Diamond", StatEnum.Diamond, 25, SoundNames.Diamond, "Diamond1", 3);
		p.fx_removed = FxNames.SmokePuffMagic;
		p.fx_explodeGround = FxNames.SmokePuffMagic;
		p.sound_explode = SoundNames.Ting;

		// TopHat keeps every Payload default; the p it returns is overwritten on the next line
		// without being changed.
		p = Payload(all, root, "TopHat", StatEnum.TopHat, 10, SoundNames.Boing);
		p = Payload(all, root, "BaseballHat", StatEnum.BaseballHat, 10, SoundNames.Boing);
		p.startZrotation = 10f;
		// The key is "TribalMask" while the stat is TribalBunny; the wave lists look it up by the
		// key.
		p = Payload(all, root, "TribalMask", StatEnum.TribalBunny, 15, SoundNames.TamTam);

		// ---- Sea ----
		p = Payload(all, root, "Fish", StatEnum.Fish, 15, SoundNames.Blop, "Fish1", 3);
		Thrown(p, ActionAfterThrow.Explode, -10, FxNames.FishSlap, SoundNames.Hit);
		p.fx_explodeGround = FxNames.Ripple;

		p = Payload(all, root, "Sushi", StatEnum.Sushi, 20, SoundNames.Chop);

		p = Payload(all, root, "SeaStar", StatEnum.SeaStar, 10, SoundNames.Pop1);
		Thrown(p, ActionAfterThrow.Stick, 0, FxNames.Hit, SoundNames.None);
		p.startZrotation = 20f;

		p = Payload(all, root, "Message", StatEnum.Message, 30, SoundNames.Chime);
		p = Payload(all, root, "Bottle", StatEnum.Bottle, 10, SoundNames.Ting);
		p.hitPoints = 2;
		p.fx_explodeGround = FxNames.Ripple;
		// The bottle takes two hits and then releases exactly one Message (1..1).
		Children(p, 1, 2, all["Message"]);

		p = Payload(all, root, "Toast", StatEnum.Toast, 5, SoundNames.Pop1, "Toast1", 2);
		p = Payload(all, root, "Toaster", StatEnum.Toaster, 20, SoundNames.KaChing);
		p.hitPoints = 2;
		Thrown(p, ActionAfterThrow.Explode, -15, FxNames.ToasterZap, SoundNames.ElectricZap);
		// The toaster releases 2 or 3 Toast, whose two textures start at Toast1.
		Children(p, 2, 4, all["Toast"]);

		// Coin counts toward no stat (StatEnum.None) but still scores 5 when removed.
		p = Payload(all, root, "Coin", StatEnum.None, 5, SoundNames.Coin1, "Coin1", 2);
		p.sound_explode = SoundNames.Coin2;
		p = Payload(all, root, "Pig", StatEnum.Pig, 20, SoundNames.PigSurprise);
		p.isAnimated = true;
		p.anim = AnimNames.PigFly;
		Thrown(p, ActionAfterThrow.Explode, -10, FxNames.Boom, SoundNames.PigSurprise);
		p.throwOnDrop = true;
		p.isRotatingOnThrow = false;
		// The pig drops 2, 3 or 4 coins when tapped away.
		Children(p, 2, 5, all["Coin"]);

		p = Payload(all, root, "LifeSaver", StatEnum.Lifesaver, 10, SoundNames.Boing);
		p.fx_explodeGround = FxNames.Ripple;
		p = Payload(all, root, "PirateHat", StatEnum.PirateBunny, 15, SoundNames.Boing);

		// ---- Space ----
		p = Payload(all, root, "PlasmaBall", StatEnum.PlasmaBall, 20, SoundNames.ElectricZap);
		p.isAnimated = true;
		p.anim = AnimNames.PlasmaBall;
		p.fx_removed = FxNames.ZapHit;
		Thrown(p, ActionAfterThrow.Explode, -15, FxNames.Plasma, SoundNames.ElectricSpark);

		p = Payload(all, root, "Missile", StatEnum.Missile, 20, SoundNames.BombStop);
		p.isAnimated = true;
		p.anim = AnimNames.Rocket;
		Thrown(p, ActionAfterThrow.Explode, -20, FxNames.Boom, SoundNames.RocketBurst);
		p.isRotatingOnThrow = false;
		// Missile starts turned 90 degrees and does not rotate when thrown.
		p.startZrotation = 90f;
		p.applyExplosionForce = true;

		p = Payload(all, root, "WalkieTalkie", StatEnum.WalkieTalkie, 15, SoundNames.Blip);
		Thrown(p, ActionAfterThrow.Stick, 0, FxNames.Hit, SoundNames.None);

		p = Payload(all, root, "Bean", StatEnum.Bean, 0, SoundNames.None, "Bean1", 3);
		p.explodeOnTouch = true;
		p.scoreOnExplode = 2;
		p.fx_explode = FxNames.SmokePuff;
		p.sound_explode = SoundNames.Pop1;
		p = Payload(all, root, "BeanCan", StatEnum.BeanCan, 10, SoundNames.Punch);
		p.hitPoints = 2;
		// The can releases 3, 4 or 5 beans; each bean bursts on touch for a score of 2.
		Children(p, 3, 6, all["Bean"]);

		p = Payload(all, root, "Beacon", StatEnum.Beacon, 15, SoundNames.Blip);
		p = Payload(all, root, "Krystal", StatEnum.Krystal, 25, SoundNames.Diamond, "Krystal1", 2);
		p.fx_removed = FxNames.SmokePuffMagic;
		p = Payload(all, root, "SpaceHelmet", StatEnum.SpaceBunny, 15, SoundNames.Boing);

		// ---- Pie Attack ----
		p = Payload(all, root, "PieSlice", StatEnum.PieSlice, 5, SoundNames.CoinPop8bit);
		p.fx_removed = FxNames.PieSplatter;
		p.fx_explodeGround = FxNames.PieSplatterGround;
		p.sound_explode = SoundNames.PieSplat;
		p = Payload(all, root, "Pie", StatEnum.Pie, 10, SoundNames.PieSplatRollover);
		Thrown(p, ActionAfterThrow.Stick, 0, FxNames.PieSplatter, SoundNames.PieSplatScreen);
		p.isRotatingOnThrow = false;
		p.fx_removed = FxNames.PieSplatter;
		p.fx_explodeGround = FxNames.PieSplatterGround;
		p.useGround = true;
		// Pie is the only thrown payload that both sticks and uses the ground, and it breaks into
		// 2, 3 or 4 of the PieSlice defined just above.
		Children(p, 2, 5, all["PieSlice"]);

		return all;
	}

	/// <summary>
	/// A payload tapped away for scoreOnRemove: not thrown, no explosion sound, smoke when removed,
	/// no children. The sprite is texture (default: the payload's name); with variants it ends in 1.
	/// </summary>
	private static PayloadDefinition Payload(Dictionary<string, PayloadDefinition> all, GameObject root, string name,
		StatEnum stat, int scoreOnRemove, SoundNames soundRemoved, string texture = null, int textures = 1)
	{
		// The object is named exactly after the payload, so its name is the key the game reads.
		PayloadDefinition p = Build.Add<PayloadDefinition>(Build.Obj(name, root));
		p.statType = stat;
		p.hitPoints = 1;
		p.scoreOnRemove = scoreOnRemove;
		p.sound_removed = soundRemoved;
		p.fx_removed = FxNames.SmokePuff;
		p.fx_explode = FxNames.Boom;
		p.sound_explode = SoundNames.None;
		p.fx_explodeGround = FxNames.None;
		p.canBeTouch = true;
		p.canBeThrown = false;
		p.throwOnDrop = false;
		p.isRotatingOnThrow = true;
		p.actionAfterThrow = ActionAfterThrow.Explode;
		// Without an explicit texture, the payload's own name is used; Fish, for example, passes
		// "Fish1" with 3 variants instead.
		p.texture = Build.Asset<Texture>(texture ?? name);
		p.textures = textures;
		// An empty array rather than null, so a payload that never goes through Children has an
		// empty child list.
		p.spawnPayload_OnRemove = new PayloadDefinition[0];
		p.minDrop = 1;
		p.maxDrop = 1;
		// Registering under the same name twice replaces the earlier entry in the dictionary but
		// leaves both objects under root.
		all[name] = p;
		return p;
	}

	/// <summary>Bunnies may throw it at the screen; at the end of the throw it explodes or sticks.</summary>
	private static void Thrown(PayloadDefinition p, ActionAfterThrow after, int scoreOnExplode, FxNames fx, SoundNames sound)
	{
		p.canBeThrown = true;
		p.actionAfterThrow = after;
		p.scoreOnExplode = scoreOnExplode;
		p.fx_explode = fx;
		p.sound_explode = sound;
	}

	/// <summary>Tapped away, it bursts into min..max-1 of each child (Random.Range on ints).</summary>
	private static void Children(PayloadDefinition p, int minDrop, int maxDrop, params PayloadDefinition[] children)
	{
		p.minDrop = minDrop;
		p.maxDrop = maxDrop;
		p.spawnPayload_OnRemove = children;
	}

	// ============================================================================ //
	// Chapters
	// ============================================================================ //

	internal static GameObject LevelDefenitions()
	{
		GameObject root = Build.Root("LevelDefenitions");
		LevelDefenition l;

		// Chapter has already set the defaults; the lines below change only what this chapter
		// needs.
		l = Chapter(root, LevelEnum.Savannah, "Savannah", "Savannah", StatEnum.SavannahBestLevel, "savannah");
		l.objective = 300;
		l.objectiveIncrements = 100;
		l.hudColor = HudColors.Beige;
		l.fontColor = HudColors.Beige;
		l.useBackground = false;
		l.ground = 60f;
		l.powerUpDirection = Direction.Left2Right;
		l.specialBunny = Build.Asset<Texture>("Bunny_Special_Tribal");
		l.specialBunnyFront = Build.Asset<Texture>("Bunny_Special_Tribal_Front");
		l.musics = new MusicNames[] { MusicNames.Music_Level01_Savannah_loop01, MusicNames.Music_Level01_Savannah_loop02,
			MusicNames.Music_Level01_Savannah_loop03 };

		l = Chapter(root, LevelEnum.Sea, "Sea", "At Sea", StatEnum.AtSeaBestLevel, "sea");
		l.objective = 350;
		l.objectiveIncrements = 100;
		l.hudColor = HudColors.DarkBlue;
		l.fontColor = HudColors.DarkBlue;
		l.useBackground = true;
		l.useStrongPhysic = true;
		l.useLifeSaver = true;
		l.ground = 40f;
		l.powerUpDirection = Direction.Right2Left;
		l.specialBunny = Build.Asset<Texture>("Bunny_Special_Pirate");
		// Sea and Pie set specialBunnyFront to null explicitly, unlike the chapters that name a
		// front texture.
		l.specialBunnyFront = null;
		l.musics = new MusicNames[] { MusicNames.Music_Level02_Sea_loop01, MusicNames.Music_Level02_Sea_loop02,
			MusicNames.Music_Level02_Sea_loop03 };

		// Rockets start up to 300 past the sides and 100 below the screen, and end 100 above it.
		l = Chapter(root, LevelEnum.Space, "Space", "In Space", StatEnum.InSpaceBestLevel, "space");
		l.objective = 250;
		l.objectiveIncrements = 75;
		l.hudColor = HudColors.Beige;
		l.fontColor = HudColors.Beige;
		l.useBackground = true;
		l.useGravity = false;
		// Space has no gravity and a ground of 0, while the other chapters set a ground height of
		// 30 to 60.
		l.ground = 0f;
		// The margins are raised from Chapter's 200 to 400 at the sides and 250 at the top and
		// bottom, more than the 300 and 100 the comment above gives for the rockets.
		l.despawnLeft = 400f;
		l.desapwnRight = 400f;
		l.despawnTop = 250f;
		l.despawnBottom = 250f;
		l.powerUpOrientation = Orientation.Vertical;
		l.powerUpDirection = Direction.Down2Top;
		l.powerUpSpawnLimit = 400;
		l.specialBunny = Build.Asset<Texture>("Bunny_Special_Space");
		l.specialBunnyFront = Build.Asset<Texture>("Bunny_Special_Space_Front");
		l.musics = new MusicNames[] { MusicNames.Music_Level03_Space_loop01, MusicNames.Music_Level03_Space_loop02,
			MusicNames.Music_Level03_Space_loop03 };

		// One long wave; the HUD shows the best score, the score panel is the pie one.
		l = Chapter(root, LevelEnum.Pie, "PieAttack", "Pie Attack", StatEnum.PieAttackBestLevel, "pie");
		// One level instead of Chapter's 10; objectiveIncrements 0 below keeps the objective at
		// 200.
		l.numberOfLevels = 1;
		l.infoBox = InfoBoxType.BestScore;
		l.scorePanelStyle = ScorePanelStyle.Pie;
		l.objective = 200;
		l.objectiveIncrements = 0;
		l.hudColor = HudColors.DarkBlue;
		l.fontColor = HudColors.DarkBlue;
		l.useBackground = true;
		l.useCollision = true;
		l.ground = 30f;
		l.powerUpDirection = Direction.Left2Right;
		l.specialBunny = Build.Asset<Texture>("Bunny_Special_Chef");
		l.specialBunnyFront = null;
		l.musics = new MusicNames[] { MusicNames.Music_PieAttack };

		return root;
	}

	/// <summary>A chapter with the plain defaults: 10 levels, objective box, gravity, 200 despawn margins.</summary>
	private static LevelDefenition Chapter(GameObject root, LevelEnum id, string levelName, string displayName, StatEnum stat,
		string icon)
	{
		// The object is named "Level_" plus levelName, e.g. "Level_PieAttack", while displayName
		// ("Pie Attack") is kept separately; the icon suffix builds "icon_score_pie" and
		// "icon_menu_pie".
		LevelDefenition l = Build.Add<LevelDefenition>(Build.Obj("Level_" + levelName, root));
		l.levelId = id;
		l.levelName = levelName;
		l.displayName = displayName;
		l.numberOfLevels = 10;
		l.infoBox = InfoBoxType.Objective;
		l.statType = stat;
		l.scoreIcon = Build.Asset<Texture>("icon_score_" + icon);
		l.menuIcon = Build.Asset<Texture>("icon_menu_" + icon);
		l.scorePanelStyle = ScorePanelStyle.Default;
		l.useCollision = false;
		l.despawnTop = 200f;
		l.despawnBottom = 200f;
		l.despawnLeft = 200f;
		l.desapwnRight = 200f;
		l.useStrongPhysic = false;
		l.useGravity = true;
		l.powerUpOrientation = Orientation.Horizontal;
		l.powerUpSpawnLimit = 200;
		l.useLifeSaver = false;
		return l;
	}

	// ============================================================================ //
	// Waves
	// ============================================================================ //

	/// <summary>
	/// Three waves (12 + 12 + 15 s) per bunny chapter, one of 30 s for Pie Attack. The lists name
	/// payloads by reference to definitions outside this prefab (only their names are read).
	/// </summary>
	internal static GameObject WaveDefenitions()
	{
		GameObject root = Build.Root("WaveDefenitions");
		// The wave lists point into this separate set of payloads on its own detached root, not
		// into the PayloadDefenitions prefab.
		Dictionary<string, PayloadDefinition> p = AddPayloads(Build.Root("PayloadRefs"));
		WaveDefenition w;

		// ---- Savannah ----
		w = Wave(root, LevelEnum.Savannah, 1, 12f, "WAVE 1", "Breakfast time", "wave_icon_egg", "wave_icon_coffee",
			MusicNames.Music_Level01_Savannah_loop01);
		// Challenge stores the payload's GameObject, not the definition component.
		Challenge(w, "Catch the eggs", p["Egg"], ChallengeAction.Explode);
		Chances(w, 20, 50, 30, 25, 25, 2.0f, 1.2f);
		w.allowedPayloads = Of(p, "Egg", "Coffee", "Plant");
		w.allowedHats = Of(p, "TopHat");
		w.allowedDecorations = Decos("Deco_Flower");

		w = Wave(root, LevelEnum.Savannah, 2, 12f, "WAVE 2", "Bombs away", "wave_icon_bomb", "wave_icon_bird",
			MusicNames.Music_Level01_Savannah_loop01);
		Challenge(w, "Defuse the bombs", p["Bomb"], ChallengeAction.Capture);
		Chances(w, 30, 55, 40, 30, 30, 1.8f, 1.1f);
		w.allowedPayloads = Of(p, "Bomb", "Bird", "Egg");
		w.allowedHats = Of(p, "TopHat", "BaseballHat");
		w.allowedDecorations = Decos("Deco_Flower", "Deco_Feather");

		w = Wave(root, LevelEnum.Savannah, 3, 15f, "WAVE 3", "Dino bones", "wave_icon_dino", "wave_icon_bomb",
			MusicNames.Music_Level01_Savannah_loop01);
		// A null payload leaves challengePayload null, as Entities_Killed challenges name no
		// payload.
		Challenge(w, "Bonk them all", null, ChallengeAction.Entities_Killed);
		Chances(w, 40, 60, 50, 35, 35, 1.6f, 1.0f);
		w.allowedPayloads = Of(p, "Bomb", "Bird", "DinoSkull", "Plant", "Diamond");
		w.allowedHats = Of(p, "TopHat", "BaseballHat", "TribalMask");
		w.allowedDecorations = Decos("Deco_Flower", "Deco_Feather", "Deco_Bowtie");

		// ---- Sea ----
		w = Wave(root, LevelEnum.Sea, 1, 12f, "WAVE 1", "Something fishy", "wave_icon_fish", "wave_icon_sushi",
			MusicNames.Music_Level02_Sea_loop01);
		Challenge(w, "Catch the fish", p["Fish"], ChallengeAction.Capture);
		Chances(w, 20, 50, 30, 25, 25, 2.0f, 1.2f);
		w.allowedPayloads = Of(p, "Fish", "Sushi", "SeaStar");
		w.allowedHats = Of(p, "PirateHat");
		w.allowedDecorations = Decos("Deco_Seaweed");

		w = Wave(root, LevelEnum.Sea, 2, 12f, "WAVE 2", "Message in a bottle", "wave_icon_bottle", "wave_icon_pig",
			MusicNames.Music_Level02_Sea_loop01);
		Challenge(w, "Open the bottles", p["Bottle"], ChallengeAction.Capture);
		Chances(w, 30, 55, 40, 30, 30, 1.8f, 1.1f);
		w.allowedPayloads = Of(p, "Fish", "Bottle", "Pig");
		w.allowedHats = Of(p, "PirateHat", "TopHat");
		w.allowedDecorations = Decos("Deco_Seaweed", "Deco_Shell");

		w = Wave(root, LevelEnum.Sea, 3, 15f, "WAVE 3", "Toast overboard", "wave_icon_toaster", "wave_icon_fish",
			MusicNames.Music_Level02_Sea_loop01);
		Challenge(w, "Bonk them all", null, ChallengeAction.Entities_Killed);
		Chances(w, 40, 60, 50, 35, 35, 1.6f, 1.0f);
		w.allowedPayloads = Of(p, "Fish", "Toaster", "Pig", "Bottle", "SeaStar");
		w.allowedHats = Of(p, "PirateHat", "TopHat");
		w.allowedDecorations = Decos("Deco_Seaweed", "Deco_Shell", "Deco_Bowtie");

		// ---- Space (no jumping: riders float; rockets carry them) ----
		w = Wave(root, LevelEnum.Space, 1, 12f, "WAVE 1", "Lift off", "wave_icon_rocket", "wave_icon_walkie",
			MusicNames.Music_Level03_Space_loop01);
		Challenge(w, "Free the bunnies", null, ChallengeAction.Entities_Killed);
		// Space waves give a 0% jump chance; all other chances and timings stay positive.
		Chances(w, 0, 50, 40, 25, 25, 2.0f, 1.5f);
		w.allowedPayloads = Of(p, "WalkieTalkie", "Beacon", "BeanCan");
		w.allowedHats = Of(p, "SpaceHelmet");
		w.allowedDecorations = Decos("Deco_Antenna");

		w = Wave(root, LevelEnum.Space, 2, 12f, "WAVE 2", "Plasma storm", "wave_icon_plasma", "wave_icon_krystal",
			MusicNames.Music_Level03_Space_loop01);
		Challenge(w, "Collect the krystals", p["Krystal"], ChallengeAction.Capture);
		Chances(w, 0, 55, 50, 30, 30, 1.8f, 1.3f);
		w.allowedPayloads = Of(p, "PlasmaBall", "Krystal", "WalkieTalkie");
		w.allowedHats = Of(p, "SpaceHelmet");
		w.allowedDecorations = Decos("Deco_Antenna", "Deco_Goggles");

		w = Wave(root, LevelEnum.Space, 3, 15f, "WAVE 3", "Missile command", "wave_icon_missile", "wave_icon_plasma",
			MusicNames.Music_Level03_Space_loop01);
		Challenge(w, "Stop the missiles", p["Missile"], ChallengeAction.Capture);
		Chances(w, 0, 60, 60, 35, 35, 1.6f, 1.2f);
		w.allowedPayloads = Of(p, "Missile", "PlasmaBall", "BeanCan", "Krystal");
		w.allowedHats = Of(p, "SpaceHelmet", "BaseballHat");
		w.allowedDecorations = Decos("Deco_Antenna", "Deco_Goggles");

		// ---- Pie Attack: the cart throws; no bunnies, so no chances or lists ----
		w = Wave(root, LevelEnum.Pie, 1, 30f, "PIE ATTACK", "Catch the slices", "wave_icon_pie", "wave_icon_pieslice",
			MusicNames.Music_PieAttack);
		Challenge(w, "Catch the slices", p["PieSlice"], ChallengeAction.Capture);
		// Pie Attack zeroes every chance and uses 1 second for both timings.
		Chances(w, 0, 0, 0, 0, 0, 1.0f, 1.0f);
		// Empty arrays rather than null for all three lists.
		w.allowedPayloads = new PayloadDefinition[0];
		w.allowedHats = new PayloadDefinition[0];
		w.allowedDecorations = new Texture[0];

		return root;
	}

	private static WaveDefenition Wave(GameObject root, LevelEnum level, int number, float duration, string title1, string title2,
		string icon1, string icon2, MusicNames music)
	{
		// The level enum is turned into text for the name, e.g. "Savannah_Wave1".
		WaveDefenition w = Build.Add<WaveDefenition>(Build.Obj(level + "_Wave" + number, root));
		w.levelId = level;
		w.number = number;
		w.duration = duration;
		w.waveTitle1 = title1;
		w.waveTitle2 = title2;
		w.waveIcon1 = Build.Asset<Texture>(icon1);
		w.waveIcon2 = Build.Asset<Texture>(icon2);
		w.music = music;
		// speed, throwSpeed and maxEntitiesAlive are never changed by WaveDefenitions, so every
		// wave runs at 1x with at most 6 entities alive.
		w.speed = 1f;
		w.throwSpeed = 1f;
		w.maxEntitiesAlive = 6;
		return w;
	}

	private static void Challenge(WaveDefenition w, string name, PayloadDefinition payload, ChallengeAction action)
	{
		w.challengeName = name;
		// Passing a null payload yields a null challengePayload instead of throwing on
		// .gameObject.
		w.challengePayload = payload != null ? payload.gameObject : null;
		w.challengeAction = action;
	}

	/// <summary>Chances are percentages (0 = never); lookDuration is the peek time, interval the spawn gap.</summary>
	private static void Chances(WaveDefenition w, int jump, int payload, int toThrow, int hat, int decorate,
		float lookDuration, float spawningInterval)
	{
		w.chancesToJump = jump;
		w.chancesToPayload = payload;
		w.chancesToThrow = toThrow;
		w.chancesToHat = hat;
		w.chancesToDecorate = decorate;
		w.lookDuration = lookDuration;
		w.spawningInterval = spawningInterval;
	}

	private static PayloadDefinition[] Of(Dictionary<string, PayloadDefinition> all, params string[] names)
	{
		PayloadDefinition[] list = new PayloadDefinition[names.Length];
		// The dictionary indexer throws KeyNotFoundException on a name AddPayloads did not define.
		for (int i = 0; i < names.Length; i++)
			list[i] = all[names[i]];
		return list;
	}

	/// <summary>Decorations are sprite names carried by blank textures.</summary>
	private static Texture[] Decos(params string[] names)
	{
		Texture[] list = new Texture[names.Length];
		// Each decoration is a new blank texture, so the same name in two waves gives two separate
		// objects.
		for (int i = 0; i < names.Length; i++)
			list[i] = Build.Asset<Texture>(names[i]);
		return list;
	}

	// ============================================================================ //
	// Sound
	// ============================================================================ //

	/// <summary>
	/// "SoundManager": the audio controller (categories "SoundFx" and "Music", one item per clip name
	/// SoundData maps to), SoundData with a blank clip per field (its name is the audio ID), and the
	/// SoundManager. The controller comes first so it is the singleton when SoundData wakes.
	/// </summary>
	internal static GameObject SoundManager()
	{
		GameObject root = Build.Root("SoundManager");
		AudioController controller = Build.Add<AudioController>(root);
		// SoundData's clip fields are still empty here; the loop below fills them.
		SoundData data = Build.Add<SoundData>(root);
		Build.Add<global::SoundManager>(root);

		List<AudioItem> sounds = new List<AudioItem>();
		List<AudioItem> musics = new List<AudioItem>();
		// GetFields() with no flags returns public static and instance fields, so static ones are
		// skipped; so are fields of any type other than AudioClip.
		foreach (System.Reflection.FieldInfo field in typeof(SoundData).GetFields())
		{
			if (field.IsStatic || field.FieldType != typeof(AudioClip))
				continue;
			// The clip is named after its field, and the audio item takes the same name.
			AudioClip clip = Build.Asset<AudioClip>(field.Name);
			field.SetValue(data, clip);
			AudioItem item = new AudioItem();
			item.Name = clip.name;
			// Only the field name's "Music_" prefix decides the category; every other clip counts
			// as a sound effect.
			if (field.Name.StartsWith("Music_"))
			{
				musics.Add(item);	// music loops until stopped or replaced
			}
			else
			{
				// Sound effects get a fixed duration of 0.5 seconds, while music items keep the
				// AudioItem default.
				item.duration = 0.5f;
				sounds.Add(item);
			}
		}
		AudioCategory soundFx = new AudioCategory();
		soundFx.Name = "SoundFx";
		soundFx.Volume = 1f;
		soundFx.AudioItems = sounds.ToArray();
		AudioCategory music = new AudioCategory();
		music.Name = "Music";
		music.Volume = 1f;
		music.AudioItems = musics.ToArray();
		// Two categories in this order: SoundFx, then Music.
		controller.AudioCategories = new AudioCategory[] { soundFx, music };

		// The sound object prefab SoundData preloads: a detached object outside this tree.
		GameObject soundPrefab = Build.Root("AudioObject");
		Build.Add<AudioObject>(soundPrefab);
		// SoundData keeps only a reference to this separate root, which is not parented under the
		// SoundManager tree.
		data.soundPrefab = soundPrefab;

		return root;
	}
}
