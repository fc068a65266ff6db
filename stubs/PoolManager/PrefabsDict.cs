// Stand-in for PathologicalGames.PrefabsDict (PoolManager): a pool's prefabs by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabsDict
	{
		private readonly Dictionary<string, Transform> byName = new Dictionary<string, Transform>();

		// An unknown name throws, like a dictionary.
		public Transform this[string key]
		{
			get
			{
				Transform prefab;
				if (key == null || !byName.TryGetValue(key, out prefab))
				{
					throw new KeyNotFoundException("No prefab named '" + key + "' in this SpawnPool");
				}
				return prefab;
			}
			set { byName[key] = value; }
		}
	}
}
