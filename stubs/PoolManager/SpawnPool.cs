// Stand-in for PathologicalGames.SpawnPool (PoolManager): spawns and recycles instances of its prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		// Name in PoolManager.Pools; empty means the object's name.
		public string poolName = "";
		// The prefabs this pool spawns (kept in a serialized list so a pool on a resource prefab keeps them).
		public List<PrefabPool> perPrefabPoolOptions = new List<PrefabPool>();

		// Built from perPrefabPoolOptions on Awake; the name of each prefab maps to it.
		public PrefabsDict prefabs = new PrefabsDict();

		private readonly Dictionary<Transform, List<Transform>> spawned = new Dictionary<Transform, List<Transform>>();
		private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
		private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		private readonly Dictionary<Transform, int> madeCount = new Dictionary<Transform, int>();
		private string registeredName;

		// Adds a prefab (0 = no limit); usable before or after Awake.
		public void AddPrefab(Transform prefab, int limitAmount = 0)
		{
			perPrefabPoolOptions.Add(new PrefabPool(prefab, limitAmount));
			prefabs[prefab.name] = prefab;
		}

		private void Awake()
		{
			foreach (PrefabPool option in perPrefabPoolOptions)
			{
				if (option != null && option.prefab != null)
				{
					prefabs[option.prefab.name] = option.prefab;
				}
			}
			registeredName = string.IsNullOrEmpty(poolName) ? gameObject.name : poolName;
			if (PoolManager.Pools.ContainsKey(registeredName))
			{
				Debug.LogWarning("SpawnPool '" + registeredName + "' registered again; the newer pool replaces it");
			}
			PoolManager.Pools[registeredName] = this;
		}

		private void OnDestroy()
		{
			if (registeredName != null)
			{
				PoolManager.Pools.Remove(registeredName, this);
			}
		}

		// A despawned instance of the prefab if there is one, else a new copy; null once the prefab's limit is reached.
		// The instance is put under the pool's transform and activated.
		public Transform Spawn(Transform prefab)
		{
			if (prefab == null)
			{
				Debug.LogError("SpawnPool " + gameObject.name + ": Spawn called with no prefab");
				return null;
			}
			List<Transform> live = ListFor(spawned, prefab);
			List<Transform> idle = ListFor(despawned, prefab);
			live.RemoveAll(IsGone);
			idle.RemoveAll(IsGone);

			Transform instance;
			if (idle.Count > 0)
			{
				instance = idle[0];
				idle.RemoveAt(0);
			}
			else
			{
				int limit = LimitOf(prefab);
				if (limit > 0 && live.Count >= limit)
				{
					return null;
				}
				GameObject copy = (GameObject)Instantiate(prefab.gameObject);
				int made;
				madeCount.TryGetValue(prefab, out made);
				madeCount[prefab] = ++made;
				// Numbered like "Bunny001", so each instance has its own name.
				copy.name = prefab.name + made.ToString("000");
				instance = copy.transform;
				prefabOf[instance] = prefab;
			}
			live.Add(instance);
			if (instance.parent != transform)
			{
				instance.parent = transform;
			}
			instance.gameObject.SetActive(true);
			return instance;
		}

		// Deactivates an instance this pool spawned and keeps it for reuse.
		public void Despawn(Transform instance)
		{
			Transform prefab;
			if (instance == null || !prefabOf.TryGetValue(instance, out prefab) || !ListFor(spawned, prefab).Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + gameObject.name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
				return;
			}
			instance.gameObject.SetActive(false);
			ListFor(despawned, prefab).Add(instance);
		}

		private int LimitOf(Transform prefab)
		{
			foreach (PrefabPool option in perPrefabPoolOptions)
			{
				if (option != null && option.prefab == prefab)
				{
					return option.limitAmount;
				}
			}
			return 0;
		}

		private static List<Transform> ListFor(Dictionary<Transform, List<Transform>> lists, Transform prefab)
		{
			List<Transform> list;
			if (!lists.TryGetValue(prefab, out list))
			{
				list = new List<Transform>();
				lists[prefab] = list;
			}
			return list;
		}

		// Instances destroyed by someone else drop out of the pool.
		private static bool IsGone(Transform t)
		{
			return !t;
		}
	}
}
