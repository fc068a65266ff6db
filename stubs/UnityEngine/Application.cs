// Stand-in for UnityEngine.Application and UnityEngine.Resources (Unity engine).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		// Queues the scene registered under that name (Engine.RegisterScene); as in Unity it is added to the running one
		// when the frame ends, so the caller's frame finishes first.
		public static void LoadLevelAdditive(string name)
		{
			Func<GameObject> build;
			if (name == null || !Engine.scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			Engine.pendingLoads.Add(build);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Resources
	{
		// The prefab registered under that name (Engine.RegisterResource), or null.
		public static Object Load(string path)
		{
			Object found;
			return path != null && Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}
}
