// Stand-in for the Unity player loop (Unity engine): the driver the player program and the tests call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Func<GameObject>> scenes = new Dictionary<string, Func<GameObject>>();
		private static bool stepping;
		internal static readonly List<Func<GameObject>> pendingLoads = new List<Func<GameObject>>();

		// Stubs with static state clear it here.
		public static event Action OnReset;

		// Frames run since the start or the last Reset.
		public static int FrameCount { get; private set; }

		// Each frame: game time advances (1/60 s times timeScale); the fixed steps due (FixedUpdate, physics,
		// OnTriggerEnter); Start for behaviours not started yet; Update; coroutines; LateUpdate; OnGUI; deferred Destroy.
		public static void Step(int frames = 1)
		{
			if (stepping)
			{
				throw new InvalidOperationException("Engine.Step called from inside a frame.");
			}
			stepping = true;
			try
			{
				for (int i = 0; i < frames; i++)
				{
					Frame();
				}
			}
			finally
			{
				stepping = false;
				Time.inFixedStep = false;
			}
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Round(seconds * 60.0));
		}

		private static void Frame()
		{
			FrameCount++;
			Time.BeginFrame();
			Scene.RunStarts();
			while (Time.NextFixedStep())
			{
				Time.inFixedStep = true;
				try
				{
					Scene.RunMessages(Scene.fixedUpdates, 2);
					Physics.Step(Time.fixedDeltaTime);
				}
				finally
				{
					Time.inFixedStep = false;
				}
			}
			Scene.RunStarts();
			Scene.RunMessages(Scene.updates, 0);
			Coroutines.ResumeAll();
			Scene.RunMessages(Scene.lateUpdates, 1);
			Scene.RunMessages(Scene.guis, 3);
			Scene.ProcessDestroys();
			Func<GameObject>[] loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (Func<GameObject> build in loads)
			{
				GameObject root = build();
				if (Object.Alive(root) && !root.inScene)
				{
					AddToScene(root);
				}
			}
		}

		// Every scene object is destroyed (OnDisable/OnDestroy run), registries emptied, time, timeScale, gravity
		// and the frame count back to their start values; then OnReset is raised.
		public static void Reset()
		{
			Scene.DestroyAll();
			resources.Clear();
			scenes.Clear();
			pendingLoads.Clear();
			Time.Reset();
			Physics.Reset();
			FrameCount = 0;
			Action handlers = OnReset;
			if (handlers != null)
			{
				handlers();
			}
		}

		// A detached root: not in the scene, gets no messages, not found; objects parented under it are detached too.
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, false);
		}

		// Puts a detached tree in the scene: Awake then OnEnable per behaviour, as for a loaded scene.
		public static void AddToScene(GameObject detachedRoot)
		{
			if (!Object.Alive(detachedRoot))
			{
				throw new ArgumentNullException("detachedRoot");
			}
			if (detachedRoot.inScene)
			{
				Debug.LogWarning("AddToScene: '" + detachedRoot.name + "' is already in the scene.");
				return;
			}
			Transform t = detachedRoot.transform;
			if ((object)t.m_Parent != null)
			{
				t.SetParent(null, true);
			}
			Scene.AddRoot(detachedRoot);
			Scene.RefreshTree(detachedRoot);
		}

		// What Resources.Load(name) returns.
		public static void RegisterResource(string name, Object prefab)
		{
			resources[name] = prefab;
		}

		// What Application.LoadLevelAdditive(name) builds and adds.
		public static void RegisterScene(string name, Func<GameObject> build)
		{
			scenes[name] = build;
		}

		// A scene object by name, active or not (depth first from the roots); null if none.
		public static GameObject FindAny(string name)
		{
			return Scene.Walk(false, go => go.name == name);
		}

		// One editor gizmo pass: OnDrawGizmos and OnDrawGizmosSelected of every enabled behaviour in the scene.
		public static void DrawGizmos()
		{
			Scene.DrawGizmos();
		}

		// Like Unity's console: one error line, and the frame goes on.
		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			string where = "";
			StackTrace trace = new StackTrace(e, false);
			if (trace.FrameCount > 0)
			{
				MethodBase m = trace.GetFrame(0).GetMethod();
				if (m != null)
				{
					where = " (at " + (m.DeclaringType != null ? m.DeclaringType.FullName + "." : "") + m.Name + ")";
				}
			}
			Debug.LogError(e.GetType().Name + ": " + e.Message + where);
		}
	}
}
