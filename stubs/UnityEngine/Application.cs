// Stand-in for UnityEngine.Application and UnityEngine.Resources (Unity engine).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		// Builds the scene registered under that name (Engine.RegisterScene) and adds it to the running one.
		public static void LoadLevelAdditive(string name)
		{
			Func<GameObject> build;
			if (name == null || !Engine.scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			GameObject root = build();
			if (Object.Alive(root) && !root.inScene)
			{
				Engine.AddToScene(root);
			}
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
