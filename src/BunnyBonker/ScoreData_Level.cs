using System;
using System.Collections.Generic;

namespace BunnyBonker
{
    /// <summary>
    /// Scores organized by level and level #.
    /// Saving/Retrieving is done based off this object.
    /// </summary>
    public class ScoreData_Level
    {
        /// <summary>
        /// The outer key is the chapter, the inner key is the level number, and the value is the
        /// best score.
        /// </summary>
        Dictionary<Level, Dictionary<Int32, Int32>> scores;
        String tag;

        internal ScoreData_Level(String tag)
        {
            this.tag = tag;
            scores = new Dictionary<Level, Dictionary<Int32, int>>();
        }

        internal void Load()
        {
            foreach (Level levelName in LevelTemplates.Instance.levels.Keys)
            {
                // Level numbers 1 to numberOfLevels are loaded, the numbers the bests are saved under.
                int numLevels = LevelTemplates.Instance.levels[levelName].numberOfLevels;
                for (int levelNumber = 1; levelNumber <= numLevels; levelNumber++)
                {
                    Load(levelName, levelNumber);
                }
            }
        }

        int Load(Level levelName, int levelNumber)
        {
            Int32 best = 0;
            String key = "bunnybonkerscores?tag=" + GetUniqueTag(levelName, levelNumber);
            if (ES2.Exists(key))
            {
                best = ES2.Load<Int32>("bunnybonkerscores?tag=" + GetUniqueTag(levelName, levelNumber));
            }

            UpdateScore(levelName, levelNumber, best);

            return best;
        }

        /// <summary>
        /// This overwrites unconditionally; the caller compares against the current best.
        /// </summary>
        internal void Save(Level levelName, Int32 levelNumber, Int32 best)
        {
            ES2.Save(best, "bunnybonkerscores?tag=" + GetUniqueTag(levelName, levelNumber));
            UpdateScore(levelName, levelNumber, best);
        }

        internal void UpdateScore(Level levelName, Int32 levelNumber, Int32 best)
        {
            // The inner map is created on the first use of a level.
            if(!scores.ContainsKey(levelName))
            {
                scores[levelName] = new Dictionary<int, int>();
            }
            if (scores[levelName].ContainsKey(levelNumber))
            {
                scores[levelName][levelNumber] = best;
            }
            else
            {
                scores[levelName].Add(levelNumber, best);
            }
        }

        internal Int32 GetScore(Level levelName, Int32 levelNumber)
        {
            // Only the level number gets a default. The level itself must already have been loaded
            // or updated, or scores[levelName] throws KeyNotFoundException.
            if(!scores[levelName].ContainsKey(levelNumber))
            {
                scores[levelName][levelNumber] = 0;
            }

            return scores[levelName][levelNumber];
        }

        protected virtual String GetUniqueTag(Level levelName, Int32 levelNumber)
        {
            // Level 3, for example, gives tag:UID:3, one key per chapter and level.
            return tag + ":" + levelName.GetUID() + ":" + levelNumber;
        }
    }
}
