/*
 * Holds a lazily created shared registry of level definitions keyed by Level. Each LevelDefenition
 * adds itself here from its Awake, and gameplay reads an entry back by the level name held on
 * WaveManager. Adding a level whose key is already present replaces the earlier entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BunnyBonker
{
	internal class LevelTemplates
	{
		private static LevelTemplates _instance;

		internal Dictionary<Level, LevelDefenition> levels;

		internal LevelTemplates()
		{
			this.levels = new Dictionary<Level, LevelDefenition>();
		}

		internal static LevelTemplates Instance
		{
			get
			{
				if (LevelTemplates._instance == null)
				{
					LevelTemplates._instance = new LevelTemplates();
				}
				return LevelTemplates._instance;
			}
		}

		internal static LevelDefenition GetCurrentLevel()
		{
			return LevelTemplates.Instance.GetLevel(WaveManager.currentLevelName);
		}

		internal LevelDefenition GetLevel(Level levelName)
		{
			if (this.levels.ContainsKey(levelName))
			{
				return this.levels[levelName];
			}
			// A missing key is logged and yields null, so callers of GetLevel and GetCurrentLevel
			// must handle null.
			Debug.Log("Level " + levelName + " not in dictionary!");
			return null;
		}

		internal void AddNewLevel(LevelDefenition level)
		{
			if (!this.levels.ContainsKey(level.level))
			{
				this.levels.Add(level.level, level);
			}
			else
			{
				this.levels[level.level] = level;
			}
		}
	}
}
