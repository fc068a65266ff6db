/*
 * UI controls, the menu links and texts, the debug log, the spline and the leaderboards are
 * checked here. Most tests start the game with Play.Start, drive it with Play.Run scripts and
 * assert on the text log that Run returns. The debug-text test instead builds a bare object after
 * Fresh.Reset. The spline test evaluates a Spline through LeanTweenPaths with no scene at all.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using BunnyBonker;

/// <summary>The UI item controls, the tools and links, the finger swipe, the spline, the leaderboards.</summary>
public class ToolsTests
{
	/// <summary>What the control has made of the item's object when OnDown reaches a handler added after it.</summary>
	static Func<T> WhileDown<T>(string item, Func<GameObject, T> look)
	{
		// The getter returns default(T) until OnDown fires; after that it returns the value
		// captured at the last press.
		GameObject go = GameObject.Find(item);
		T seen = default(T);
		go.GetComponent<tk2dUIItem>().OnDown += () => seen = look(go);
		return () => seen;
	}

	[Fact]
	public void ControlsReactToPressesAndComeBack()
	{
		Play.Start();
		Func<string, GameObject> find = Engine.FindAny;
		tk2dUIToggleButtonGroup difficulty = find("DifficultyGroup").GetComponent<tk2dUIToggleButtonGroup>();
		// Index 2 is set before play so that the final assertion can show the group back at 0
		// after the main-menu click.
		difficulty.SelectedIndex = 2;
		string clicks = Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Savannah", "wait 8");
		Func<string> pauseDown = WhileDown("Hud_Pause", go => go.GetComponent<tk2dBaseSprite>().CurrentSprite.name);
		Play.Run("click Hud_Pause");
		Func<int> resumeDown = WhileDown("Hud_Resume", go => go.GetComponent<tk2dTextMesh>().textureGradient);
		Play.Run("click Hud_Resume", "wait 70");
		Func<Color> menuDown = WhileDown("Score_MainMenu", go => go.GetComponent<UISpriteTint>().sprite.color);
		Play.Run("click Score_MainMenu", "wait 1", "click Button_Sound");

		Assert.Equal(0, difficulty.SelectedIndex);
		// Split yields one more piece than there are matches, so Length - 1 counts the click
		// sounds: two, from Button_Play and Button_Savannah.
		Assert.Equal(2, clicks.Split("Sound: InterfaceClick").Length - 1);
		Assert.Equal("hud_pause_down", pauseDown());
		// After release each control shows its resting look again, unlike the values captured
		// while it was down.
		Assert.Equal("hud_pause", find("Hud_Pause").GetComponent<tk2dBaseSprite>().CurrentSprite.name);
		Assert.Equal((int)TextureGradient.Gold, resumeDown());
		Assert.Equal(0, find("Hud_Resume").GetComponent<tk2dTextMesh>().textureGradient);
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1f), menuDown());
		Assert.Equal(Color.white, find("Score_MainMenu_Background").GetComponent<tk2dBaseSprite>().color);
		Assert.Equal("icon_sound_off", find("Button_Sound").GetComponent<tk2dBaseSprite>().CurrentSprite.name);
		Assert.Equal("icon_sound_off", find("Hud_Sound").GetComponent<tk2dBaseSprite>().CurrentSprite.name);
	}

	[Fact]
	public void AboutLinksOpenTheFpsShowsFacebookLogsAndTheTrailFollowsTaps()
	{
		Play.Start();
		string menu = Play.Run("wait 1", "click Button_About", "wait 1", "click Button_Link_Facebook", "click Button_Link_Twitter",
			"click Button_Link_Store", "click Button_Back_About", "wait 1", "click Button_Facebook", "click Button_Facebook_Close");
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Savannah", "wait 8", "click Hud_Pause");

		Assert.Contains("OpenURL: https://www.facebook.com/", menu);
		Assert.Contains("OpenURL: https://twitter.com/", menu);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", menu);
		Assert.Contains("Text Text_FPS: ^060.00 FPS", menu);
		Assert.Contains("Text Text_FacebookLog: MyFacebookManager post init\\nFacebook init = ", menu);
		// The trail clone sits where the last click in the second script landed.
		Assert.Equal(new Vector3(760, 40, 0), GameObject.Find("Trail(Clone)").transform.position);
	}

	[Fact]
	public void DebugTextKeepsTheLastTenLinesOnlyWhileDebugIsOn()
	{
		Fresh.Reset();
		GameObject go = Build.Root("DebugText");
		tk2dTextMesh text = Build.Add<tk2dTextMesh>(go);
		// The call returns true here because the object carries a tk2dTextMesh; with DEBUG off,
		// logging leaves the text empty.
		Assert.True(MyTools.setDebugText(go));
		MyTools.logDebug("hidden");
		Assert.Equal("", text.text);

		MyTools.DEBUG = true;
		for (int i = 1; i <= 12; i++)
			MyTools.logDebug("line " + i);
		Assert.StartsWith("line 12\nline 11\n", text.text);
		Assert.EndsWith("line 4\nline 3\n", text.text);
		// An object without a tk2dTextMesh is refused.
		Assert.False(MyTools.setDebugText(Build.Root("NoText")));
	}

	[Fact]
	public void SplinePointsStartAtTheFirstNodeCurveBetweenNodesAndStopAtTheLast()
	{
		Spline spline = new Spline();
		// Nodes 1..4 are the path; 0 and 5 only shape the first and last segments.
		spline.points = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(100, 100, 0),
			new Vector3(200, 0, 0), new Vector3(300, 100, 0), new Vector3(300, 100, 0) };
		spline.numberOfPoints = 4;
		spline.Setup(3f);
		TweenDescr tween = new TweenDescr { spline = spline, time = 3f };
		// Each call sets the elapsed time on the tween and evaluates the spline at that point.
		Func<float, Vector3> at = passed => { tween.passed = passed; return LeanTweenPaths.getPositionOnSpline(tween); };

		Assert.Equal(new Vector3(0, 0, 0), at(0f));
		// Halfway through the first second the point is (43.75, 56.25), not the straight midpoint
		// (50, 50), so the path curves.
		Assert.Equal(new Vector3(43.75f, 56.25f, 0), at(0.5f));
		Assert.Equal(new Vector3(100, 100, 0), at(1f));
		// A time past the 3-second total gives the last path node.
		Assert.Equal(new Vector3(300, 100, 0), at(3.5f));

		// At constant speed the three stretches are equally long, so each still takes a second, and
		// the lead-in from node 0 takes none.
		spline.points[0] = new Vector3(-100, -100, 0);
		Vector3 first = at(0.5f), second = at(1.5f);
		spline.constantSpeed = true;
		spline.Setup(3f);
		Assert.Equal(first, at(0.5f));
		Assert.Equal(second, at(1.5f));
	}

	[Fact]
	public void LeaderboardsStartWithTheGameSubmitScoresAndAnswerNotSignedIn()
	{
		Play.Start();
		// The game's start made the manager and its backend (the statics began empty).
		Assert.NotNull(typeof(LeaderboardsManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

		ScoreManager.Instance.UpdateRemoteScore();
		// With no signed-in backend, both show calls return false.
		Assert.False(LeaderboardsManager.Instance.ShowRemoteLeaderboards());
		Assert.False(LeaderboardsManager.Instance.ShowRemoteAchievements());
	}
}
