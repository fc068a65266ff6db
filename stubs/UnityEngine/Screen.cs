// Stand-in for UnityEngine.Screen (Unity engine).
using System;

namespace UnityEngine
{
	// Keeps the resolution asked for; the game's world is 800 x 480.
	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static bool fullScreen { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
