/*
 * Holds the current level, wave and difficulty in static fields, with a lazily created instance
 * that only forwards template lookups to WaveTemplates. SetDifficultyModifier turns the level
 * number and difficulty into difficultyModifier and the entity cap. Callers therefore need to run
 * it after changing those values. The static getters read currentWave, which must be set before
 * they are used.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker
{
	internal class WaveManager
	{
		static WaveManager _instance;
		public static  Wave currentWave;
		public static Level currentLevelName = Level.None;
		public static int currentLevelNumber = 1;
		public static int currentWaveNumber = 1;
		public static int difficulty = 1;
		public static float difficultyModifier = 1f;	
		static int maxEntitiesAlive = 0;

		public static WaveManager Instance {
			get {
				if (_instance == null) {
					_instance = new WaveManager ();
				} 
				return _instance;
			}
		}

		public Wave getCurrentWave ()
		{
			return getWave (currentLevelName, currentWaveNumber);
		}
		
		public Wave getWave (Level levelName, int waveNumber)
		{
			return WaveTemplates.Instance.getWave (levelName, waveNumber);
		}
		
		public int getNumberOfWaves (Level levelName)
		{
			return WaveTemplates.Instance.getNumberOfWaves (levelName);
		}

		internal void SetDifficultyModifier ()
		{
			// Level 1 at difficulty 1 gives 1.0 and level 5 gives 0.8. Level 14 gives 0.35, which
			// GetSpeed raises to its 0.4 floor; GetLookDuration has no floor.
			difficultyModifier = (1.05f - currentLevelNumber * 0.05f) * difficulty;
			UpdateWaveDifficulty ();
		}

		public static float GetSpeed ()
		{
			float speed = 1.0f * difficultyModifier;
			if (speed < 0.4f) {
				speed = 0.4f;
			}
			return speed;			
		}

		public static float GetThrowSpeed ()
		{
			return GetSpeed ();
		}

		public static float GetLookDuration ()
		{
			return currentWave.lookDuration * difficultyModifier;
		}

		public static float GetChancesToJump ()
		{
			return currentWave.chancesToJump;
		}

		public static int GetChancesToPayload ()
		{
			return currentWave.chancesToPayload;
		}

		public static int GetChancesToHat ()
		{
			return currentWave.chancesToHat;
		}

		public static WaveScore GetWaveScore ()
		{
			return ScoreManager.Instance.GetWave (currentLevelName, currentWaveNumber);
		}

		public static int GetMaxEntitiesAlive ()
		{
			return maxEntitiesAlive;
		}

		public static float GetSpawningInterval ()
		{
			return currentWave.spawningInterval;
		}

		/// <summary>
		/// The cap is 4 plus the level number, at most 20, then scaled by screen area against the
		/// base layout. Level 3 gives 7; on a screen 1.5 times the base area that becomes (int)10.5
		/// = 10. Because the 20 cap is applied before scaling, larger screens can go above 20.
		/// </summary>
		static void UpdateWaveDifficulty ()
		{
			maxEntitiesAlive = 4;
			// add level increase
			int modifier = currentLevelNumber;
			maxEntitiesAlive += modifier;
			if (maxEntitiesAlive > 20) {
				maxEntitiesAlive = 20; // max
			}

			// adjust depending on Aspect Ratio
			float baseScreenSurface = ScreenLayout.baseWidth * ScreenLayout.baseHeight;
			float nowScreenSurface = ScreenLayout.Get2dTKScreenWidth () * 
				ScreenLayout.Get2dTKScreenHeight ();
			float factor = nowScreenSurface / baseScreenSurface;
			maxEntitiesAlive = (int)(maxEntitiesAlive * factor);		
		}
	}
}
