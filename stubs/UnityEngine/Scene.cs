// Part of the UnityEngine stand-in: the scene (root objects and their children), activation, the per-frame
// lists of behaviours, Start, and deferred Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Behaviours that have one per-frame message, in the order they were enabled. Entries switched off are
	// dropped when the list is next walked.
	internal sealed class RunList
	{
		private readonly int bit;
		private readonly List<MonoBehaviour> items = new List<MonoBehaviour>();
		private MonoBehaviour[] snapshot = new MonoBehaviour[16];

		internal RunList(int bit)
		{
			this.bit = bit;
		}

		internal void Add(MonoBehaviour b)
		{
			if ((b.listBits & bit) == 0)
			{
				b.listBits |= bit;
				items.Add(b);
			}
		}

		// Copies the live entries into a reusable array (so the list may change while it is walked).
		internal MonoBehaviour[] Snapshot(out int count)
		{
			int n = 0;
			for (int i = 0; i < items.Count; i++)
			{
				MonoBehaviour b = items[i];
				if (b.isOn)
				{
					items[n++] = b;
				}
				else
				{
					b.listBits &= ~bit;
				}
			}
			items.RemoveRange(n, items.Count - n);
			if (snapshot.Length < n)
			{
				snapshot = new MonoBehaviour[Math.Max(n, snapshot.Length * 2)];
			}
			items.CopyTo(snapshot);
			count = n;
			return snapshot;
		}

		internal void Clear()
		{
			for (int i = 0; i < items.Count; i++)
			{
				items[i].listBits &= ~bit;
			}
			items.Clear();
		}
	}

	internal static class Scene
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly RunList updates = new RunList(1);
		internal static readonly RunList lateUpdates = new RunList(2);
		internal static readonly RunList fixedUpdates = new RunList(4);
		internal static readonly RunList guis = new RunList(8);
		private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		private static MonoBehaviour[] startSnapshot = new MonoBehaviour[16];
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly Stack<List<MonoBehaviour>> listPool = new Stack<List<MonoBehaviour>>();

		internal static void AddRoot(GameObject go)
		{
			if (!go.isSceneRoot)
			{
				go.isSceneRoot = true;
				go.inScene = true;
				roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			if (go.isSceneRoot)
			{
				go.isSceneRoot = false;
				roots.Remove(go);
			}
		}

		// After an activation or parent change: recomputes the flags of the object and its children, then brings
		// each behaviour in line (Awake, OnEnable, OnDisable, coroutines stopped on deactivation).
		internal static void RefreshTree(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			UpdateFlags(go);
			List<MonoBehaviour> list = listPool.Count > 0 ? listPool.Pop() : new List<MonoBehaviour>();
			CollectBehaviours(go, list);
			for (int i = 0; i < list.Count; i++)
			{
				SyncBehaviour(list[i]);
			}
			list.Clear();
			listPool.Push(list);
		}

		// Depth first from go, itself first, until visit returns true (that object is returned). With activeOnly an
		// object not active in the hierarchy is skipped with its children.
		internal static GameObject Walk(GameObject go, bool activeOnly, Func<GameObject, bool> visit)
		{
			if (activeOnly && (!go.activeCached || go.destroyed))
			{
				return null;
			}
			if (visit(go))
			{
				return go;
			}
			List<Transform> children = go.transform.m_Children;
			for (int i = 0; i < children.Count; i++)
			{
				GameObject found = Walk(children[i].m_GameObject, activeOnly, visit);
				if ((object)found != null)
				{
					return found;
				}
			}
			return null;
		}

		// The same over the whole scene, root by root.
		internal static GameObject Walk(bool activeOnly, Func<GameObject, bool> visit)
		{
			for (int i = 0; i < roots.Count; i++)
			{
				GameObject found = Walk(roots[i], activeOnly, visit);
				if ((object)found != null)
				{
					return found;
				}
			}
			return null;
		}

		// Parents come before their children, so each object reads its parent's new flags.
		private static void UpdateFlags(GameObject root)
		{
			Walk(root, false, go =>
			{
				Transform p = go.transform.m_Parent;
				if ((object)p == null)
				{
					go.inScene = go.isSceneRoot;
					go.activeCached = go.m_ActiveSelf;
				}
				else
				{
					go.inScene = p.m_GameObject.inScene;
					go.activeCached = go.m_ActiveSelf && p.m_GameObject.activeCached;
				}
				return false;
			});
		}

		private static void CollectBehaviours(GameObject root, List<MonoBehaviour> list)
		{
			Walk(root, false, go =>
			{
				List<Component> comps = go.components;
				for (int i = 1; i < comps.Count; i++)
				{
					MonoBehaviour b = comps[i] as MonoBehaviour;
					if ((object)b != null)
					{
						list.Add(b);
					}
				}
				return false;
			});
		}

		private static bool IsLive(MonoBehaviour b)
		{
			GameObject go = b.m_GameObject;
			return !b.destroyed && (object)go != null && !go.destroyed && go.inScene && go.activeCached;
		}

		// Awake once the object is active in the scene (even if the behaviour is disabled); OnEnable/OnDisable when
		// "enabled and active in the scene" changes.
		internal static void SyncBehaviour(MonoBehaviour b)
		{
			if (b.destroyed || (object)b.m_GameObject == null)
			{
				return;
			}
			bool live = IsLive(b);
			if (live && !b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, Messages.TableOf(b).Awake);
				live = IsLive(b);
			}
			bool wantOn = live && b.enabled;
			if (wantOn && !b.isOn)
			{
				b.isOn = true;
				Messages.Bind(b);
				if (b.updateCall != null)
				{
					updates.Add(b);
				}
				if (b.lateUpdateCall != null)
				{
					lateUpdates.Add(b);
				}
				if (b.fixedUpdateCall != null)
				{
					fixedUpdates.Add(b);
				}
				if (b.guiCall != null)
				{
					guis.Add(b);
				}
				if (!b.started && !b.startQueued)
				{
					b.startQueued = true;
					startQueue.Add(b);
				}
				Messages.Call(b, b.messages.OnEnable);
			}
			else if (!wantOn && b.isOn)
			{
				b.isOn = false;
				Messages.Call(b, b.messages.OnDisable);
			}
			if (!IsLive(b) && b.coroutines != null && b.coroutines.Count > 0)
			{
				Coroutines.StopAll(b);
			}
		}

		// Start, once, for enabled behaviours that have not started yet.
		internal static void RunStarts()
		{
			int n = startQueue.Count;
			if (n == 0)
			{
				return;
			}
			if (startSnapshot.Length < n)
			{
				startSnapshot = new MonoBehaviour[Math.Max(n, startSnapshot.Length * 2)];
			}
			startQueue.CopyTo(startSnapshot);
			startQueue.Clear();
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = startSnapshot[i];
				startSnapshot[i] = null;
				b.startQueued = false;
				if (b.isOn && !b.started)
				{
					b.started = true;
					Messages.Call(b, b.messages.Start);
				}
			}
		}

		internal static void RunMessages(RunList list, int which)
		{
			int n;
			MonoBehaviour[] snap = list.Snapshot(out n);
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = snap[i];
				snap[i] = null;
				if (!b.isOn || !b.started)
				{
					continue;
				}
				switch (which)
				{
					case 0: Messages.Run(b.updateCall); break;
					case 1: Messages.Run(b.lateUpdateCall); break;
					case 2: Messages.Run(b.fixedUpdateCall); break;
					default: Messages.Run(b.guiCall); break;
				}
			}
		}

		internal static void SendTriggerEnter(GameObject go, Collider other)
		{
			if (!go.inScene || !go.activeCached || go.destroyed)
			{
				return;
			}
			Component[] comps = go.components.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				MonoBehaviour b = comps[i] as MonoBehaviour;
				// Only behaviours that are on get the call, unlike Unity, which also sends trigger
				// messages to disabled MonoBehaviours.
				if ((object)b != null && b.isOn)
				{
					CallTriggerEnter(b, other);
				}
			}
		}

		private static void CallTriggerEnter(MonoBehaviour b, Collider other)
		{
			System.Reflection.MethodInfo m = Messages.TableOf(b).OnTriggerEnter;
			if (m != null)
			{
				Messages.Call(b, m, other);
			}
		}

		// OnDrawGizmos then OnDrawGizmosSelected of every enabled behaviour active in the scene.
		internal static void DrawGizmos()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			for (int i = 0; i < roots.Count; i++)
			{
				CollectBehaviours(roots[i], list);
			}
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour b = list[i];
				if (b.isOn)
				{
					MessageTable t = Messages.TableOf(b);
					Messages.Call(b, t.OnDrawGizmos);
					// Unlike Unity, which calls OnDrawGizmosSelected only for objects selected in
					// the editor, this calls it on every enabled behaviour active in the scene.
					Messages.Call(b, t.OnDrawGizmosSelected);
				}
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj.destroyPending)
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			obj.destroyPending = true;
			destroyQueue.Add(obj);
		}

		// End of frame: the objects Destroy was called on go away (OnDisable, OnDestroy, children too).
		internal static void ProcessDestroys()
		{
			int guard = 0;
			while (destroyQueue.Count > 0 && guard++ < 100)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				for (int i = 0; i < batch.Length; i++)
				{
					DestroyNow(batch[i]);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				DestroyComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectBehaviours(go, list);
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour b = list[i];
				if (b.isOn && !b.destroyed)
				{
					b.isOn = false;
					Messages.Call(b, b.messages.OnDisable);
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour b = list[i];
				Coroutines.StopAll(b);
				if (b.awoken && !b.destroyCalled && !b.destroyed)
				{
					b.destroyCalled = true;
					Messages.Call(b, Messages.TableOf(b).OnDestroy);
				}
			}
			Transform t = go.transform;
			if ((object)t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			else
			{
				RemoveRoot(go);
			}
			MarkDestroyed(go);
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			go.inScene = false;
			go.activeCached = false;
			List<Component> comps = go.components;
			for (int i = 0; i < comps.Count; i++)
			{
				comps[i].destroyed = true;
				MonoBehaviour b = comps[i] as MonoBehaviour;
				if ((object)b != null)
				{
					b.isOn = false;
					Coroutines.StopAll(b);
				}
			}
			List<Transform> children = go.transform.m_Children;
			for (int i = 0; i < children.Count; i++)
			{
				MarkDestroyed(children[i].m_GameObject);
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null)
			{
				if (b.isOn)
				{
					b.isOn = false;
					Messages.Call(b, b.messages.OnDisable);
				}
				Coroutines.StopAll(b);
				if (b.awoken && !b.destroyCalled)
				{
					b.destroyCalled = true;
					Messages.Call(b, Messages.TableOf(b).OnDestroy);
				}
			}
			if ((object)c.m_GameObject != null)
			{
				c.m_GameObject.components.Remove(c);
			}
			c.destroyed = true;
		}

		// Engine.Reset: every scene object goes (OnDisable/OnDestroy run), and the lists are emptied.
		internal static void DestroyAll()
		{
			for (int pass = 0; pass < 4 && roots.Count > 0; pass++)
			{
				GameObject[] snapshot = roots.ToArray();
				for (int i = 0; i < snapshot.Length; i++)
				{
					DestroyGameObject(snapshot[i]);
				}
			}
			for (int i = 0; i < roots.Count; i++)
			{
				roots[i].isSceneRoot = false;
				MarkDestroyed(roots[i]);
			}
			roots.Clear();
			for (int i = 0; i < destroyQueue.Count; i++)
			{
				destroyQueue[i].destroyPending = false;
			}
			destroyQueue.Clear();
			for (int i = 0; i < startQueue.Count; i++)
			{
				startQueue[i].startQueued = false;
			}
			startQueue.Clear();
			updates.Clear();
			lateUpdates.Clear();
			fixedUpdates.Clear();
			guis.Clear();
			Coroutines.Clear();
		}
	}
}
