using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would: the project settings, the resources and scenes it can load, the
/// menu scene, then frames between a person's commands. An optional argument seeds Random.
/// </summary>
internal static class Program
{
	internal static int Main(string[] args)
	{
		int seed;
		if (args.Length == 0 || !int.TryParse(args[0], out seed))
			seed = Environment.TickCount;
		Startup.Start(seed);
		Commands.RealSecondsPerGameSecond = 0.05;
		Commands.Run(Console.In);
		return 0;
	}
}

internal static class Startup
{
	/// <summary>The 800 x 480 screen as the game reads it: yMin is the top, yMax the bottom.</summary>
	internal static readonly Rect ScreenExtents = new Rect(0, 480, 800, -480);

	internal static void Start(int seed)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Physics.gravity = new Vector3(0, -500, 0);
		GameResources.Register();
		ChapterScenes.Register();
		Engine.AddToScene(MenuScene.Build());
		Engine.Step(1);
	}
}
