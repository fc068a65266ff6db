/*
 * Keeps a lazily created shared table of waves, indexed first by Level and then by wave number,
 * which WaveDefenition components fill as they awake. Lookups log and return null on a miss, while
 * the count and total-duration queries return zero for an unknown level. Wave is a plain data
 * holder whose payload, hat and decoration lists hold names rather than objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BunnyBonker
{
	internal class WaveTemplates
	{
		private static WaveTemplates _instance;

		internal Dictionary<Level, Dictionary<int, Wave>> waves;

		public static WaveTemplates Instance
		{
			get
			{
				if (BunnyBonker.WaveTemplates._instance == null)
				{
					BunnyBonker.WaveTemplates._instance = new BunnyBonker.WaveTemplates();
				}
				return BunnyBonker.WaveTemplates._instance;
			}
		}

		internal WaveTemplates()
		{
			this.waves = new Dictionary<Level, Dictionary<int, Wave>>();
		}

		internal Wave getWave(Level levelName, int waveNumber)
		{
			if (this.waves.ContainsKey(levelName) && this.waves[levelName].ContainsKey(waveNumber))
			{
				return this.waves[levelName][waveNumber];
			}
			Debug.Log("Level " + levelName + " wave " + waveNumber + " not in dictionary!");
			return null;
		}

		internal void addNewWave(Level levelName, Wave wave)
		{
			if (!this.waves.ContainsKey(levelName))
			{
				// The inner table is created on the first wave added for a level, so later adds
				// and lookups for that level find it.
				this.waves[levelName] = new Dictionary<int, Wave>();
			}
			// Unlike levels, a wave with a number already present is not replaced: the first one
			// stays and the later one is only logged.
			if (this.waves[levelName].ContainsKey(wave.number))
			{
				Debug.Log("Wave " + wave.number + " already set in dictionary!");
			}
			else
			{
				this.waves[levelName].Add(wave.number, wave);
			}
		}

		internal int getNumberOfWaves(Level levelName)
		{
			if (this.waves.ContainsKey(levelName))
			{
				return this.waves[levelName].Count;
			}
			return 0;
		}

		/// <summary>
		/// Sums the durations of every wave stored for the level, so three waves of 15 seconds give
		/// 45. An unknown level gives 0.
		/// </summary>
		internal float getLevelDuration(Level levelName)
		{
			float totalDuration = 0f;
			if (this.waves.ContainsKey(levelName))
			{
				foreach (Wave wave in this.waves[levelName].Values)
				{
					totalDuration += wave.duration;
				}
			}
			return totalDuration;
		}
	}

	internal class Wave
	{
		internal string challengeName;

		internal string challengePayload;

		internal ChallengeAction challengeAction;

		internal int number
		{
			get;
			set;
		}

		internal MusicNames music
		{
			get;
			set;
		}

		internal string waveTitle1
		{
			get;
			set;
		}

		internal string waveTitle2
		{
			get;
			set;
		}

		internal string waveIcon1
		{
			get;
			set;
		}

		internal string waveIcon2
		{
			get;
			set;
		}

		internal float duration
		{
			get;
			set;
		}

		internal float speed
		{
			get;
			set;
		}

		internal float throwSpeed
		{
			get;
			set;
		}

		internal float lookDuration
		{
			get;
			set;
		}

		internal int maxEntitiesAlive
		{
			get;
			set;
		}

		internal float spawningInterval
		{
			get;
			set;
		}

		internal int chancesToJump
		{
			get;
			set;
		}

		internal int chancesToPayload
		{
			get;
			set;
		}

		internal int chancesToThrow
		{
			get;
			set;
		}

		internal int chancesToHat
		{
			get;
			set;
		}

		internal int chancesToDecorate
		{
			get;
			set;
		}

		internal List<string> allowedPayloads
		{
			get;
			private set;
		}

		internal List<string> allowedHats
		{
			get;
			private set;
		}

		internal List<string> allowedDecorations
		{
			get;
			private set;
		}

		/// <summary>
		/// The three lists start empty and have private setters, so callers can only fill them, as
		/// WaveDefenition does with names.
		/// </summary>
		internal Wave()
		{
			this.allowedPayloads = new List<string>();
			this.allowedHats = new List<string>();
			this.allowedDecorations = new List<string>();
		}
	}
}
