using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using BunnyBonker;
using GarsaLio;

/// <summary>The Pie Attack chapter and its score panel: the chef's boards, the pie cart, pies and slices; the cart's rules.</summary>
public class PieTests
{
	static PieCart Cart()
	{
		return ((GameLoop_PieAttack)GameStatic.GetCurrentGameLoop()).pieCart;
	}

	static PayLoad[] Payloads(string name)
	{
		return Spawner.GetSpawned().OfType<PayLoad>().Where(p => p.template.name == name).ToArray();
	}

	[Fact]
	public void TheChefWaitsForItsClickThenTheCartRollsInBlinksAndThrowsPiesThatScoreAndSplat()
	{
		Play.Start(1);
		string intro = Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Pie", "wait 8", "screen");
		Assert.Contains("THE CHEF IS FURIOUS!", intro);
		Assert.DoesNotContain("Start Wave", intro);
		Assert.Contains("PIE ATTACK!", Play.Run("click Pie_IntroNext", "wait 1", "screen"));
		Assert.Contains("Start Wave 1", Play.Run("wait 3"));
		Assert.InRange(Cart().transform.position.x, 250f, 550f);

		bool blinked = false;
		for (int i = 0; i < 60 * 10 && !blinked; i++)
		{
			Engine.Step(1);
			blinked = Cart().blinkRoot.activeSelf;
		}
		Assert.True(blinked);
		string left = Play.Run("wait 3");
		Assert.Contains("Sound: PieSplat", left.Split('\n'));
		Assert.Contains(Spawner.GetSpawned().OfType<AnimatedSpriteFx>(), fx => fx.sprite.CurrentClip.name == "PieSplatGround");

		// A pie taps into slices (+10), a slice is caught (+5).
		int score = ScoreManager.Instance.GetLevelScore();
		Assert.NotEmpty(Payloads("Pie"));
		Assert.Empty(Payloads("PieSlice"));
		Play.Run("tap PayLoad");
		Assert.Equal(score + 10, ScoreManager.Instance.GetLevelScore());
		Assert.InRange(Payloads("PieSlice").Length, 2, 4);
		for (int i = 0; i < 10 && ScoreManager.Instance.GetTotalPayloadCaptured(Level.Pie, 1, "PieSlice") == 0; i++)
			Play.Run("tap PayLoad");
		Assert.Equal(1, ScoreManager.Instance.GetTotalPayloadCaptured(Level.Pie, 1, "PieSlice"));
	}

	[Fact]
	public void AtTimeUpTheCartDrivesOutThePiePanelRatesSlicesAndItsButtonsWork()
	{
		string folder = Fresh.Reset();
		Play.Start(3, folder);
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Pie", "wait 3", "click Pie_IntroNext", "wait 4");
		for (int i = 0; i < 100; i++)
			Play.Run("tap PayLoad", "wait 0.2");
		string end = Play.Run("wait 25", "screen");
		int score = ScoreManager.Instance.GetLevelScore();

		Assert.True(Cart().transform.position.x > 800);
		// Stars rate the slices caught of those thrown: one up to 40 %, five from 80 %, and between
		// them one for each 8 % begun. About half are caught here: the rating comes from between.
		float spawned = int.Parse(Regex.Match(end, @"payload spawned:(\d+)").Groups[1].Value);
		int captured = int.Parse(Regex.Match(end, @"payload captured:(\d+)").Groups[1].Value);
		Assert.InRange(captured / spawned, 0.4f, 0.8f);
		int rating = Mathf.CeilToInt((captured / spawned - 0.4f) * 100 / 8);
		ScoreStars stars = ScorePanel.Instance.panelPie.scoreStars;
		Assert.Equal(rating, new[] { stars.star_1, stars.star_2, stars.star_3, stars.star_4, stars.star_5 }.Count(s => s.activeSelf));
		Assert.Contains(new[] { "PIE HARDER...", "PIE POKER!", "PIE POLICE!", "PIE PUNISHER!", "PERFECT PIE PIRATE!" }[rating - 1], end);
		Assert.Contains("NEW BEST!", end);

		string retry = Play.Run("click Score_Retry", "wait 3", "screen");
		Assert.Contains("THE CHEF IS FURIOUS!", retry);
		Assert.Equal(-400f, Cart().transform.position.x);
		Assert.Contains("MAIN MENU", Play.Run("click Pie_IntroNext", "wait 40", "click Score_MainMenu", "wait 2", "screen"));

		// The best is read back at the next start.
		Play.Start(3, folder);
		string hud = Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Pie", "wait 3", "click Pie_IntroNext", "wait 4", "screen");
		Assert.Contains("BEST SCORE: " + score, hud);
	}

	[Fact]
	public void TheCartThrowsFasterAndKeepsMorePiesUpToItsFloorAndAimsInsideTheEdges()
	{
		Play.Start(4);
		Play.Run("wait 1", "click Button_Play", "wait 1", "click Button_Pie", "wait 3");
		// The intro waits for its click: the cart runs on its own, with no wave to end it.
		PieCart cart = Cart();
		cart.transform.parent.gameObject.SetActive(true);
		cart.StartMoving();
		Play.Run("wait 0.5");

		// Pies thrown in a time with `live` pies counted in play (the thrown ones are cleared away):
		// every 0.2 s below the cap, every `difficulty` seconds at it. A pie leaves the hand 0.2 s
		// after its throw.
		System.Func<int, float, int> throws = (live, seconds) =>
		{
			int before = 0;
			for (int i = 0; i < (seconds + 0.2f) * 60; i++)
			{
				if (i == 12)
					before = ScoreManager.Instance.GetTotalPayloadSpawned(Level.Pie, 0, "Pie");
				Spawner.PopAllPayloads();
				PayLoad.totalActivePayload = live;
				Engine.Step(1);
			}
			return ScoreManager.Instance.GetTotalPayloadSpawned(Level.Pie, 0, "Pie") - before;
		};
		Assert.InRange(throws(2, 1), 4, 6);
		Assert.InRange(throws(3, 1), 1, 2);
		Assert.InRange(throws(20, 3), 3, 4);
		Play.Run("wait 35");
		Assert.InRange(throws(8, 1), 4, 6);
		Assert.InRange(throws(9, 3), 6, 7);
		Play.Run("wait 30");
		Assert.InRange(throws(20, 3), 6, 7);

		// Past a limit (100 from an edge) the next stop turns back at least 75 inside; near one, a
		// step that cannot take 75 ends between the limit and 75 from where it was: always on screen.
		cart.activated = false;
		foreach (float x in new[] { 760f, 40f, 400f, 150f, 650f })
		{
			Vector3 p = cart.transform.position;
			cart.transform.position = new Vector3(x, p.y, p.z);
			cart.SetNewObjective();
			Play.Run("wait 6");
			float to = cart.transform.position.x;
			Assert.InRange(to, 25f, 775f);
			Assert.True(x > 700 ? to <= x - 75 : x < 100 ? to >= x + 75 : true);
		}
	}
}
