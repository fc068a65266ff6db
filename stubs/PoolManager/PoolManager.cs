// Stand-in for PathologicalGames.PoolManager (PoolManager): where SpawnPools are found by name.
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

		static PoolManager()
		{
			Engine.OnReset += Pools.Clear;
		}
	}
}
