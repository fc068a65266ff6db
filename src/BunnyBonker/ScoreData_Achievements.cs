/*
 * Keeps a running count per achievement, keyed by achievement UID, and persists the whole
 * dictionary with ES2 under one fixed key. The constructor seeds every achievement at 0. Load
 * swaps in the saved dictionary merged with those seeds, and Save writes the dictionary back.
 */
using System;
using System.Collections.Generic;

namespace BunnyBonker
{
    public class ScoreData_Achievements
    {
        Dictionary<String, Int32> scores;
        String tag;

        internal ScoreData_Achievements()
        {
            scores = new Dictionary<string, int>();
            foreach (Achievement achievement in Achievement.Values)
            {
                scores.Add(achievement.GetUID(), 0);
            }
        }

        internal void Load()
        {
            Dictionary<string, int> cargo = ES2.LoadDictionary<string, int>(GetUniqueTag());
            if (cargo != null)
            {
                // Achievements newer than the save keep their seeded 0.
                foreach (KeyValuePair<string, int> seeded in scores)
                {
                    if (!cargo.ContainsKey(seeded.Key))
                        cargo.Add(seeded.Key, seeded.Value);
                }
                // When nothing was saved yet, cargo is null and the seeded zeros stay in use.
                scores = cargo;
            }
        }

        internal void Save()
        {
            ES2.Save(scores, GetUniqueTag());
        }

        internal void UpdateScore(Achievement achievement, Int32 amount)
        {
            // Adds rather than replaces, so a negative amount lowers the count; a UID missing from
            // the dictionary throws KeyNotFoundException.
            scores[achievement.GetUID()] += amount;
        }

        internal Int32 GetScore(Achievement achievement)
        {
            return scores[achievement.GetUID()];
        }

        protected virtual String GetUniqueTag()
        {
            return "bunnybonkerscores?tag=2390x";
        }
    }
}
