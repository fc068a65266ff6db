/*
 * Holds the best score per chapter in memory and in ES2, one stored int per chapter. Load reads
 * every chapter listed in LevelTemplates. Save writes one value and mirrors it into the cache, and
 * GetScore reads only from the cache.
 */
using System;
using System.Collections.Generic;

namespace BunnyBonker
{
    public class ScoreData_Chapter
    {
        Dictionary<Level, Int32> scores;
        String tag;

        internal ScoreData_Chapter(String tag)
        {
            this.tag = tag;
            this.scores = new Dictionary<Level, int>();
        }

        internal void Load()
        {
            foreach (Level levelName in LevelTemplates.Instance.levels.Keys)
            {
                Load(levelName);
            }
        }

        /// <summary>
        /// A chapter with no stored key loads as 0, and that 0 still goes into the cache.
        /// </summary>
        int Load(Level levelName)
        {
            Int32 best = 0;
            String key = "bunnybonkerscores?tag=" + GetUniqueTag(levelName);
            if(ES2.Exists(key))
            {
                best = ES2.Load<Int32>("bunnybonkerscores?tag=" + GetUniqueTag(levelName));
            }

            UpdateScore(levelName, best);

            return best;
        }

        internal void Save(Level levelName, Int32 best)
        {
            // Writes unconditionally; comparing against the previous best is left to the caller.
            ES2.Save(best, "bunnybonkerscores?tag=" + GetUniqueTag(levelName));
            UpdateScore(levelName, best);
        }

        internal void UpdateScore(Level levelName, Int32 best)
        {
            if(scores.ContainsKey(levelName))
            {
                scores[levelName] = best;
            }
            else
            {
                scores.Add(levelName, best);
            }
        }

        internal Int32 GetScore(Level levelName)
        {
            // An unknown chapter is cached as 0 and returns 0 instead of throwing.
            if(!scores.ContainsKey(levelName))
            {
                scores[levelName] = 0;
            }

            return scores[levelName];
        }

        protected virtual String GetUniqueTag(Level levelName)
        {
            // Putting the tag in front of the chapter UID keeps chapters stored under different
            // tags apart.
            return tag + ":" + levelName.GetUID();
        }
    }
}
