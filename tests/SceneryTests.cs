/*
 * Checks scenery by starting the game, opening a chapter with Open, stepping frames with
 * Engine.Step and reading transforms, sprite colours, material vectors and the printed output of
 * the show and gizmos commands. Find returns an object's transform by name, and Near checks a
 * value within a tolerance. The checks follow clouds, spawned flies and steam, animators across a
 * retry, parallax layers, the tree, the barber's pole and the layout and colour helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using BunnyBonker;

/// <summary>The scenery of the menu and chapter scenes, and the editor gizmos.</summary>
public class SceneryTests
{
	/// <summary>Starts the game and opens a chapter ("Savannah", "Sea", "Pie"); returns what it printed.</summary>
	static string Open(string chapter)
	{
		Play.Start();
		// The chapter name gets the "Button_" prefix; the 3 s wait lets the chapter scene load.
		return Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_" + chapter, "wait 3");
	}

	static Transform Find(string name)
	{
		return Engine.FindAny(name).transform;
	}

	static void Near(float expected, float actual, float tolerance = 0.01f)
	{
		// Inclusive at both ends; the default tolerance is 0.01.
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	[Fact]
	public void CloudsFillTheSkyDriftLeftAreRecycledAndMixTheirTint()
	{
		Play.Start();
		Transform sky = Find("Menu_Sky");
		// Eight clouds at start. After 30 s more there are still 8 or 9 children and no object
		// named Cloud011, so clouds that leave are reused rather than added.
		Assert.Equal(8, sky.childCount);
		Transform cloud = sky.GetChild(0);
		float x = cloud.position.x;
		Play.Run("wait 2");
		Assert.True(cloud.position.x < x);
		Assert.Equal(new Color(0.9f, 0.95f, 1f, 1f), cloud.GetComponent<tk2dSprite>().color);
		Play.Run("wait 30");
		Assert.InRange(sky.childCount, 8, 9);
		Assert.Null(Engine.FindAny("Cloud011"));

		// The menu's sky leaves with the menus when a chapter starts.
		Play.Run("click Button_Play", "wait 1", "click Button_Savannah", "wait 3");
		// The menu sky is inactive in the hierarchy once a chapter starts.
		Assert.False(sky.gameObject.activeInHierarchy);
		Color early = Find("Savannah_Clouds").GetChild(0).GetComponent<tk2dSprite>().color;
		Play.Run("wait 45");
		Color late = Find("Savannah_Clouds").GetChild(0).GetComponent<tk2dSprite>().color;
		Assert.InRange(early.g, 0.6f, 0.99f);
		// The Savannah cloud tint starts with green between 0.6 and 0.99 and, 45 s later, is
		// exactly (1, 0.6, 0.5).
		Assert.Equal(new Color(1f, 0.6f, 0.5f, 1f), late);
	}

	[Fact]
	public void AutoSpawnerSpawnsClustersFromItsPoolAtRandomTimesAndPlaces()
	{
		Open("Pie");
		Play.Run("click Pie_IntroNext", "wait 3");
		Transform steamer = Find("Pie_Steam");
		List<float> times = new List<float>();
		int alive = 0;
		// Fifteen seconds of frames. Each rise in the fly count marks a new cluster: 3 to 5 flies
		// within a 120 × 60 box, scales 0.5 to 0.8, under the PieAttack parent.
		for (int i = 0; i < 60 * 15; i++)
		{
			Engine.Step(1);
			AnimatedDecoPath[] flies = Spawner.GetSpawned().OfType<AnimatedDecoPath>().ToArray();
			if (flies.Length > alive)
			{
				times.Add(Time.time);
				Assert.InRange(flies.Length, 3, 5);
				Assert.InRange(flies.Max(f => f.transform.position.x) - flies.Min(f => f.transform.position.x), 0, 120);
				Assert.InRange(flies.Max(f => f.transform.position.y) - flies.Min(f => f.transform.position.y), 0, 60);
				Assert.All(flies, f => Assert.InRange(f.transform.localScale.x, 0.5f, 0.8f));
				Assert.All(flies, f => Assert.Equal("PieAttack", f.transform.parent.name));
			}
			alive = flies.Length;
			foreach (AnimatedDeco steam in Spawner.GetSpawned().OfType<AnimatedDeco>().Where(d => !(d is AnimatedDecoPath)))
				Near(steamer.position.y, steam.transform.position.y);
		}
		Assert.True(times.Count >= 3);
		for (int i = 1; i < times.Count; i++)
			Assert.InRange(times[i] - times[i - 1], 3f, 6.02f);
	}

	[Fact]
	public void DecorationsPlayTheirClipOrPathAndGoBackToThePool()
	{
		Open("Pie");
		Play.Run("click Pie_IntroNext", "wait 3");
		AnimatedDecoPath fly = null;
		while (fly == null)
		{
			Engine.Step(1);
			fly = Spawner.GetSpawned().OfType<AnimatedDecoPath>().FirstOrDefault();
		}
		Vector3 start = fly.transform.position;
		float spawned = Time.time;
		while (fly.gameObject.activeSelf)
			Engine.Step(1);
		// A fly lives 1.07 to 1.64 s and ends 150 to the right of and 60 above its start, then
		// leaves the spawned list.
		Assert.InRange(Time.time - spawned, 1.07f, 1.64f);
		Near(start.x + 150, fly.transform.position.x);
		Near(start.y + 60, fly.transform.position.y);
		Assert.DoesNotContain(fly, Spawner.GetSpawned());

		AnimatedDeco steam = null;
		while (steam == null)
		{
			Engine.Step(1);
			steam = Spawner.GetSpawned().OfType<AnimatedDeco>().FirstOrDefault(d => !(d is AnimatedDecoPath));
		}
		List<string> frames = new List<string>();
		while (steam.gameObject.activeSelf)
		{
			frames.Add(steam.GetComponent<tk2dSprite>().CurrentSprite.name);
			Engine.Step(1);
		}
		// Steam shows the four puff frames in order and is then returned.
		Assert.Equal(new[] { "SteamPuff_01", "SteamPuff_02", "SteamPuff_03", "SteamPuff_04" }, frames.Distinct());
		Assert.DoesNotContain(steam, Spawner.GetSpawned());
	}

	[Fact]
	public void AnimatorsRunEachLevelAndRestartFromTheirStartOnRetry()
	{
		Open("Savannah");
		Play.Run("wait 4");
		Transform sun = Find("Sun"), plane = Find("Plane"), butterfly = Find("Butterfly");
		Assert.InRange(sun.eulerAngles.z, 0.5f, 12f);
		Assert.True(plane.position.x > -120);
		// After 4 s in the level the sun has turned 0.5 to 12 degrees, the plane has moved past
		// -120 and the butterfly has left (150, 230, 5).
		Assert.NotEqual(new Vector3(150, 230, 5), butterfly.localPosition);

		Play.Run("click Hud_Pause", "click Hud_Retry");
		Assert.Equal(new Vector3(-120, 380, 80), plane.localPosition);
		Near(0, sun.eulerAngles.z, 0.1f);
		foreach (Transform t in new[] { sun, plane, butterfly })
			Assert.Single(Go._tweens, tween => tween.target == (object)t);
	}

	[Fact]
	public void ParallaxLayersFollowTheControllerByTheirFactor()
	{
		Open("Sea");
		Play.Run("wait 2");
		Transform controller = Find("Parallax_Controller");
		Assert.NotEqual(Vector3.zero, controller.position);
		foreach (var (name, factor) in new[] { ("Sea_SwellBack", -0.2f), ("Sea_SwellMiddle", -0.4f), ("Sea_SwellFront", -0.6f) })
		{
			Transform layer = Find(name), holder = layer.parent;
			// Layer = holder + controller × factor × FakeParallax.scale on each axis: for example,
			// a controller x of 10 with factor -0.6 gives an offset of -6 × scale.
			Near(holder.position.x + controller.position.x * factor * FakeParallax.scale, layer.position.x, 0.5f);
			Near(holder.position.y + controller.position.y * factor * FakeParallax.scale, layer.position.y, 0.5f);
			Assert.Equal(holder.position.z, layer.position.z);
		}
		// The front layer is more than 1 unit from x 400, so the parallax moved it.
		Assert.True(Mathf.Abs(Find("Sea_SwellFront").position.x - 400) > 1);
	}

	[Fact]
	public void TappingTheTreeShakesItAndPlaysItsSound()
	{
		Open("Savannah");
		Transform tree = Find("Savannah_Tree");
		Vector3 rest = tree.position;
		string tap = Play.Run("tap Tree");
		Assert.Contains("HIT ME", tap);
		Assert.Contains("Sound: Boing", tap);
		Assert.NotEqual(rest, tree.position);
		// The tap shakes the tree up to 15 units, and it is back at rest after 0.5 s.
		Assert.InRange(Vector3.Distance(rest, tree.position), 0, 15);
		Play.Run("wait 0.5");
		Assert.Equal(rest, tree.position);
	}

	[Fact]
	public void BarbersPolePansTurnsAndClipsToItsSlider()
	{
		Open("Sea");
		// Stripes sit at 90 − (time × 15 mod 30) and the shine at 90 − (time × 30 mod 20): at time
		// 3, 45 mod 30 = 15 gives 75, and 90 mod 20 = 10 gives 80.
		Near(90 - Time.time * 15 % 30, Find("Sea_LighthouseStripes").position.x);
		Near(90 - Time.time * 30 % 20, Find("Sea_LighthouseShine").position.x);
		Transform pole = Find("Sea_Lighthouse");
		Material material = pole.GetComponent<Renderer>().sharedMaterial;
		Vector4 region = material.GetVector("_ClipRegion");
		Near(1 / 15f, region.x, 1e-4f);
		Near(1 / 90f, region.y, 1e-4f);
		Near(0, region.w, 1e-4f);

		// At reveal 0.5 the printed region is 1/15, 2/90, 0, 1: y doubles from its starting 1/90.
		Assert.Contains("clip (0.06667, 0.02222, 0, 1)", Play.Run("slide 0.5", "wait 0.2", "show Sea_Lighthouse"));
		Assert.Equal(0.5f, pole.GetComponent<BarbersPoleClipper>().revealFraction);
		// The slider holds a drag past its end to the end.
		Play.Run("slide 7", "wait 0.2");
		// A slide of 7 is held at a reveal of 1, and y returns to 1/90.
		Assert.Equal(1f, pole.GetComponent<BarbersPoleClipper>().revealFraction);
		Near(1 / 90f, material.GetVector("_ClipRegion").y, 1e-4f);
	}

	[Fact]
	public void LayoutHelpersPlaceScaleAndKeepTheirObjects()
	{
		Play.Start();
		Assert.Equal(new Vector3(800, 0, 0), Find("SoundCorner").position);
		Assert.Equal(new Vector2(800, 480), Find("Background_MainMenu").GetComponent<tk2dSlicedSprite>().dimensions);
		// MenuScene is kept across scene loads.
		Assert.True(Find("MenuScene").gameObject.dontDestroyOnLoad);

		Play.Run("click Button_Play", "wait 1", "click Button_Savannah", "wait 4");
		Transform tree = Find("Savannah_Tree");
		Assert.Equal(new Vector3(100, 120, 0), tree.localPosition);
		Assert.Equal(new Vector3(0.625f, 0.625f, 1), tree.localScale);
		Assert.True(Vector3.Distance(Find("Plane").position, Find("Savannah_PlaneBanner").position) < 1.5f);
		// The plane's banner stays within 1.5 units of the plane, and the layout guide is hidden.
		Assert.False(Find("Savannah_LayoutGuide").gameObject.activeSelf);
	}

	[Fact]
	public void ColourHelpersTintTheirOwnMaterial()
	{
		Open("Savannah");
		// Pond and sign each carry their own colour on their own material.
		Assert.Equal(new Color(0.2f, 0.5f, 0.8f, 1f), Find("Savannah_Pond").GetComponent<Renderer>().sharedMaterial.color);
		Assert.Equal(new Color(0.45f, 0.3f, 0.1f, 1f), Find("Savannah_SignText").GetComponent<Renderer>().sharedMaterial.color);
	}

	[Fact]
	public void GizmosDrawIconsPlanesTheClipBoxAndPreviewScales()
	{
		Open("Sea");
		Transform controller = Find("Parallax_Controller"), front = Find("Sea_SwellFront");
		Transform preview = Find("SpawnHook_Back_Preview");
		Assert.Equal(Vector3.one, preview.localScale);

		string gizmos = Play.Run("gizmos");
		Assert.Contains("Gizmo icon Gizmo_Plane at (400.0, 20.0, 0.0)", gizmos);
		Assert.Contains("Gizmo icon Gizmo_Parallax at " + controller.position, gizmos);
		Assert.Contains("Gizmo cube at (75.0, 140.0, 88.0) size (0.2, 0.2, 0.2) color RGBA(1.000, 0.000, 0.000, 1.000)", gizmos);
		Assert.Contains("Gizmo line from (75.0, 320.0, 88.0) to (105.0, 320.0, 88.0) color RGBA(1.000, 0.000, 0.000, 1.000)", gizmos);
		// Four lines in all: splitting on "Gizmo line" gives one piece more than the number of
		// matches.
		Assert.Equal(4, gizmos.Split("Gizmo line").Length - 1);
		Assert.False(preview.gameObject.activeSelf);
		// Drawing the gizmos hides the spawn preview and scales it from 1 to 0.7.
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), preview.localScale);
		Near(front.parent.position.x + controller.position.x * -0.6f * FakeParallax.scale, front.position.x);
	}
}
