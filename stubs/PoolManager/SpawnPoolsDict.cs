// Stand-in for PathologicalGames.SpawnPoolsDict (PoolManager): the live SpawnPools by name.
using System.Collections.Generic;

namespace PathologicalGames
{
	public class SpawnPoolsDict
	{
		private readonly Dictionary<string, SpawnPool> byName = new Dictionary<string, SpawnPool>();

		// An unknown name throws, like a dictionary.
		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (key == null || !byName.TryGetValue(key, out pool))
				{
					throw new KeyNotFoundException("No SpawnPool named '" + key + "' (known: " + string.Join(", ", byName.Keys) + ")");
				}
				return pool;
			}
			set { byName[key] = value; }
		}

		public bool ContainsKey(string key)
		{
			return key != null && byName.ContainsKey(key);
		}

		// Removes the entry only while it still names this pool.
		internal void Remove(string key, SpawnPool pool)
		{
			SpawnPool current;
			if (byName.TryGetValue(key, out current) && ReferenceEquals(current, pool))
			{
				byName.Remove(key);
			}
		}

		internal void Clear()
		{
			byName.Clear();
		}
	}
}
