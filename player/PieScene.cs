using UnityEngine;
using BunnyBonker;
using Make = global::Build;

/// <summary>
/// The Pie Attack chapter scene: the root "PieAttack" holding GameLoop_PieAttack (levelId Pie) with
/// its two boards (the chef's intro, waiting for a click, and the title, going on by itself) and
/// the pie cart; the scene's own 2D camera (MenuManager.LevelLoaded destroys it), a CommonLoader
/// that loads the pools, HUD and boards on top of the menu's resources, and the ground that splats
/// the pies that fall. World: 800 x 480, origin lower-left; lower z is nearer.
/// </summary>
internal static class PieScene
{
	internal static GameObject Build()
	{
		GameLoop_PieAttack loop = ChapterScenes.Root<GameLoop_PieAttack>(LevelEnum.Pie);
		GameObject root = loop.gameObject;

		Make.Sprite(root, "Pie_Background", "pie_background", 400, 240, 1500);
		Ground(root);

		// The boards' parent sits at the screen centre: the board transitions move a panel around
		// its local origin (in from x -700, out to x +700, or scaled from 0.1). Hidden until shown.
		GameObject boards = Make.Obj("Pie_Boards", root, 400, 240, -100);

		loop.panel_intro = Make.Obj("Pie_PanelIntro", boards);
		Make.Sprite(loop.panel_intro, "Pie_IntroBackground", "board_pie_intro");
		Make.Sprite(loop.panel_intro, "Pie_IntroChef", "pie_intro_chef", -200, 0);
		Make.Text(loop.panel_intro, "Pie_IntroText1", "THE CHEF IS FURIOUS!", 60, 80);
		Make.Text(loop.panel_intro, "Pie_IntroText2", "His pies are flying everywhere.", 60, 30);
		Make.Text(loop.panel_intro, "Pie_IntroText3", "Tap them before they hit you!", 60, -10);
		loop.panel_intro_next = Make.Button(loop.panel_intro, "Pie_IntroNext", null, 200, -150);
		Make.Sprite(loop.panel_intro_next.gameObject, "Pie_IntroNextSprite", "button_next");
		Make.Text(loop.panel_intro_next.gameObject, "Pie_IntroNextLabel", "NEXT");
		loop.panel_intro.SetActive(false);

		loop.panel_title = Make.Obj("Pie_PanelTitle", boards);
		Make.Sprite(loop.panel_title, "Pie_TitleBackground", "board_pie_title");
		Make.Text(loop.panel_title, "Pie_TitleText", "PIE ATTACK!", 0, 40);
		Make.Text(loop.panel_title, "Pie_TitleSubtext", "Catch the slices!", 0, -20);
		// A tap anywhere on the title skips it.
		loop.panel_title_next = Make.Button(loop.panel_title, "Pie_TitleNext");
		loop.panel_title.SetActive(false);

		loop.pieCartRoot = Make.Obj("Pie_CartRoot", root);
		loop.pieCart = Cart(loop.pieCartRoot);
		// Turned on when the wave starts.
		loop.pieCartRoot.SetActive(false);
		Scenery.Pie(root);
		return root;
	}

	/// <summary>
	/// The cart, parked off the left edge until it rolls in; it carries the chef bunny (bounced
	/// up and down on its local y 0..25) with its ears (each an Animation with the clips "earleft"
	/// and "earright", blended toward the way the cart goes), its eyelids (shown for a blink) and
	/// its two throwing hands, each with the anchor a pie leaves from.
	/// </summary>
	static PieCart Cart(GameObject cartRoot)
	{
		GameObject go = Make.Obj("Pie_Cart", cartRoot, -400, 60, 100);
		PieCart cart = Make.Add<PieCart>(go);
		Make.Sprite(go, "Pie_CartBody", "piecart_body", 0, 0, -5);

		cart.bunny = Make.Obj("Pie_Chef", go, 0, 0, 2);
		Make.Sprite(cart.bunny, "Pie_ChefBody", "chef_body", 0, 90);
		cart.earLeft = Ear(cart.bunny, "Pie_EarLeft", "chef_ear_left", -20);
		cart.earRight = Ear(cart.bunny, "Pie_EarRight", "chef_ear_right", 20);

		cart.blinkRoot = Make.Obj("Pie_Blink", cart.bunny, 0, 120, -1);
		Make.Sprite(cart.blinkRoot, "Pie_Eyelids", "chef_eyelids");
		cart.blinkRoot.SetActive(false);

		cart.leftHand = Hand(cart.bunny, "Pie_LeftHand", "ChefThrowLeft", -60);
		cart.rightHand = Hand(cart.bunny, "Pie_RightHand", "ChefThrowRight", 60);
		cart.throwAnchor_left = Make.Obj("Pie_ThrowAnchorLeft", cart.leftHand.gameObject, 0, 30, -1);
		cart.throwAnchor_right = Make.Obj("Pie_ThrowAnchorRight", cart.rightHand.gameObject, 0, 30, -1);

		// What the cart throws: only its name is read, the pie is spawned by that name.
		cart.throwThis = DefinitionResources.PayloadRef("Pie");
		return cart;
	}

	static GameObject Ear(GameObject bunny, string name, string spriteName, float x)
	{
		GameObject ear = Make.Sprite(bunny, name, spriteName, x, 160).gameObject;
		Make.Add<Animation>(ear);
		return ear;
	}

	/// <summary>A hand whose default clip is the throw, played once per pie.</summary>
	static tk2dSpriteAnimator Hand(GameObject bunny, string name, string clip, float x)
	{
		return Make.Animator(Make.Obj(name, bunny, x, 80, -2), null,
			new tk2dSpriteAnimationClip(clip, 15, tk2dSpriteAnimationClip.WrapMode.Once,
				clip + "_01", clip + "_02", clip + "_03", clip + "_01"));
	}

	/// <summary>
	/// The ground line (the level's ground is 30): a trigger that explodes the payloads falling
	/// into it, so a pie or slice left alone splats on the ground. Deep enough in z to meet them.
	/// </summary>
	static void Ground(GameObject root)
	{
		GameObject go = Make.Obj("Pie_Ground", root, 400, 0, 0);
		SpawnableCatcher catcher = Make.Add<SpawnableCatcher>(go);
		catcher.action = CatcherAction.Explode;
		catcher.filter = new SpawnableType[] { SpawnableType.Payload };
		BoxCollider box = Make.Add<BoxCollider>(go);
		box.size = new Vector3(2400, 60, 2000);
		box.isTrigger = true;
	}
}
