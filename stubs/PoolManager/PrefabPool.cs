// Stand-in for PathologicalGames.PrefabPool (PoolManager): one prefab a SpawnPool spawns, with an optional limit.
using System;
using UnityEngine;

namespace PathologicalGames
{
	[Serializable]
	public class PrefabPool
	{
		public Transform prefab;
		// Most instances (spawned plus despawned) the pool keeps of this prefab; 0 means no limit.
		public int limitAmount;

		public PrefabPool()
		{
		}

		public PrefabPool(Transform prefab, int limitAmount = 0)
		{
			this.prefab = prefab;
			this.limitAmount = limitAmount;
		}
	}
}
