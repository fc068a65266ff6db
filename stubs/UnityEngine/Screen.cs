// Stand-in for UnityEngine.Screen (Unity engine).
using System;

namespace UnityEngine
{
	// Keeps the resolution asked for.
	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
