/*
 * Tracks one integer per stat type, keyed by stat UID, and saves the whole dictionary with ES2
 * under one fixed key. Every stat starts at 0, and Load merges saved values over those seeds.
 * UpdateStat either accumulates or keeps a maximum, depending on the stat.
 */
using System;
using System.Collections.Generic;

namespace BunnyBonker
{
    public class ScoreData_Stats
    {
        Dictionary<String, Int32> scores;
        String tag;

        internal ScoreData_Stats()
        {
            scores = new Dictionary<string, int>();
            foreach(StatType type in StatType.Values)
            {
                scores.Add(type.GetUID(), 0);
            }
        }

        internal void Load()
        {
            Dictionary<string, int> cargo = ES2.LoadDictionary<string, int>(GetUniqueTag());
            if (cargo != null)
            {
                // Stats newer than the save keep their seeded 0.
                foreach (KeyValuePair<string, int> seeded in scores)
                {
                    if (!cargo.ContainsKey(seeded.Key))
                        cargo.Add(seeded.Key, seeded.Value);
                }
                // When no dictionary was saved, the seeded zeros remain in use.
                scores = cargo;
            }
        }

        internal void Save()
        {
            ES2.Save(scores, GetUniqueTag());
        }

        internal void UpdateStat(StatType stat, Int32 amount)
        {
            //only some stats automatically add. some only add if they are higher.
            if (stat.IsCumulative())
            {
                scores[stat.GetUID()] += amount;
            }
            else
            {
                Int32 currScore = scores[stat.GetUID()];
                // Non-cumulative stats keep the largest value seen: with 7 stored, an amount of 5
                // leaves 7, and an amount of 9 stores 9.
                if (amount > currScore)
                {
                    scores[stat.GetUID()] = amount;
                }
            }
        }

        internal Int32 GetScore(StatType stat)
        {
            // Every stat type is seeded at construction, so lookups for known stats always find a
            // key.
            return scores[stat.GetUID()];
        }

        protected virtual String GetUniqueTag()
        {
            return "bunnybonkerscores?tag=889x87";
        }
    }
}
