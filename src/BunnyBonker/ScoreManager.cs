/*
 * Tracks the running score and per-wave counters for the level being played, compares them with
 * stored bests, and writes bests, stats and achievements to their stores and to leaderboards. A
 * single shared instance is created the first time Instance is read. Wave counters are created on
 * demand by GetWave and GetLevel, so a lookup never finds a missing key, but it can add an empty
 * entry. Loading runs at most once, on a background thread. Each save runs on its own new thread
 * that reads WaveManager's current level fields and levelScore when it runs, so those must still
 * describe the finished level.
 */
using System.Collections.Generic;
using System.Threading;

namespace BunnyBonker {
    class ScoreManager {

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static ScoreManager _instance;
        /// <summary>
        /// Maps each level to its waves, and each wave number to its counters; AddNewLevel creates
        /// the inner dictionaries.
        /// </summary>
        private Dictionary<Level, Dictionary<int, WaveScore>> waveScores;
        /// <summary>
        /// Best level score, keyed by level name and level number.
        /// </summary>
        private ScoreData_Level bestScoreLevel;
        /// <summary>
        /// Best chapter score, keyed by level name only.
        /// </summary>
        private ScoreData_Chapter bestScoreChapter;
        /// <summary>
        /// Highest level number won in each chapter; it is read back through GetScore(levelName)
        /// like a score.
        /// </summary>
        private ScoreData_Chapter bestLevelChapter;
        private ScoreData_Stats stats;
        private ScoreData_Achievements achievements;
        /// <summary>
        /// Score is the current level's running score; TotalScore holds the finished levels of the
        /// chapter, so their sum is the chapter score.
        /// </summary>
        private LevelScore levelScore;
        /// <summary>
        /// Set before the loader thread starts, so later calls to LoadScores return at once, even
        /// while that first load is still running.
        /// </summary>
        private bool scoreLoaded;

        /// <summary>
        /// One notification object is reused for every score change; only its userInfo changes
        /// before each post.
        /// </summary>
        private Notification notificationScore;

        internal ScoreManager() {
            waveScores = new Dictionary<Level, Dictionary<int, WaveScore>>();
            bestScoreLevel = new ScoreData_Level("BestScoreLevel");
            bestScoreChapter = new ScoreData_Chapter("BestScoreChapter");
            bestLevelChapter = new ScoreData_Chapter("BestLevelChapter");
            stats = new ScoreData_Stats();
            achievements = new ScoreData_Achievements();
            levelScore = new LevelScore();

            notificationScore = new Notification(NotificationType.OnScoreUpdate,0);

            scoreLoaded = false;
        }

        internal static ScoreManager Instance {
            get {
                if (_instance == null) {
                    _instance = new ScoreManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns the counters for a level and wave, creating an empty WaveScore when none exists,
        /// so callers never get null.
        /// </summary>
        internal WaveScore GetWave(Level levelName, int waveNumber) {
            if (waveScores.ContainsKey(levelName) && waveScores[levelName].ContainsKey(waveNumber)) {
                return waveScores[levelName][waveNumber];
            }
            AddNewWave(levelName, waveNumber);
            return waveScores[levelName][waveNumber];
        }

        private void AddNewWave(Level levelName, int waveNumber) {
            AddNewLevel(levelName);
            // A duplicate wave only logs and keeps the existing entry, because Dictionary.Add
            // would throw on an existing key.
            if (waveScores[levelName].ContainsKey(waveNumber)) {
                UnityEngine.Debug.Log("Wave " + waveNumber + " already set in dictionary!");
                return;
            }
            waveScores[levelName].Add(waveNumber, new WaveScore());
        }

        /// <summary>
        /// Same lazy creation as GetWave, one level up; an unseen level yields a new empty
        /// dictionary.
        /// </summary>
        private Dictionary<int, WaveScore> GetLevel(Level levelName) {
            if (waveScores.ContainsKey(levelName)) {
                return waveScores[levelName];
            }

            AddNewLevel(levelName);
            return waveScores[levelName];
        }

        private void AddNewLevel(Level levelName) {
            if (!waveScores.ContainsKey(levelName)) {
                waveScores[levelName] = new Dictionary<int, WaveScore>();
            }
        }

        /// <summary>
        /// Clears the waves but keeps the level's inner dictionary; a level with no entry is left
        /// alone.
        /// </summary>
        private void ResetWaveScore(Level levelName) {
            if (waveScores.ContainsKey(levelName)) {
                waveScores[levelName].Clear();
            }
        }

        /// <summary>
        /// Zeroing both counters restarts the chapter score; LoadScores does nothing after its
        /// first call.
        /// </summary>
        internal void NewGame() {
            levelScore.Score = 0;
            levelScore.TotalScore = 0;
            LoadScores();
        }

        internal void LoadScores() {
            if (scoreLoaded) {
                return;
            }
            scoreLoaded = true;
            Thread scoreLoader = new Thread(ScoreLoader);
            scoreLoader.Start();
        }

        /// <summary>
        /// Runs on the worker thread started by LoadScores, loading chapter bests, then level
        /// bests, stats and achievements.
        /// </summary>
        internal void ScoreLoader() {
            bestScoreChapter.Load();
            bestLevelChapter.Load();
            bestScoreLevel.Load();
            stats.Load();
            achievements.Load();
        }

        /// <summary>
        /// SaveScores returns before anything is written, because the work runs on a new thread
        /// that is started on every call.
        /// </summary>
        internal void SaveScores() {
            Thread scoreSaver = new Thread(ScoreSaver);
            scoreSaver.Start();
        }

        /// <summary>
        /// Bests are checked first, each against its stored value, then stats and achievements are
        /// saved. A level counts as won when Score reaches the objective, the same test
        /// UpdateBestLevelNumber uses. On a win, the current level number goes to the stat named by
        /// the level template's statType.
        /// </summary>
        private void ScoreSaver() {
            UpdateBestLevelNumber();
            UpdateBestScoreLevel();
            UpdateBestScoreChapter();
            bool levelWon = GetLevelScore() >= GetScoreObjective();
            if (levelWon) {
                stats.UpdateStat(StatType.GetFromEnum(LevelTemplates.GetCurrentLevel().statType), WaveManager.currentLevelNumber);
            }

            UpdateStats();
            UpdateAchievements();
        }

        /// <summary>
        /// Stores a new highest level only on a win past the stored one: with a stored best of 3,
        /// winning level 4 stores 4, while winning level 2 again leaves 3.
        /// </summary>
        private void UpdateBestLevelNumber() {
            // This local int hides the levelScore field for the rest of the method.
            int levelScore = GetLevelScore();
            int objectiveScore = GetScoreObjective();
            if (levelScore >= objectiveScore) {
                if (WaveManager.currentLevelNumber > GetBestChapterLevel()) {
                    bestLevelChapter.UpdateScore(WaveManager.currentLevelName, WaveManager.currentLevelNumber);
                    bestLevelChapter.Save(WaveManager.currentLevelName, WaveManager.currentLevelNumber);
                }
            }
        }

        private void UpdateBestScoreLevel() {
            // The test is strictly greater, so a score that only ties the best is not written
            // again.
            if (GetLevelScore() > GetBestLevelScore()) {
                bestScoreLevel.UpdateScore(WaveManager.currentLevelName, WaveManager.currentLevelNumber, GetLevelScore());
                bestScoreLevel.Save(WaveManager.currentLevelName, WaveManager.currentLevelNumber, GetLevelScore());
            }
        }

        private void UpdateBestScoreChapter() {
            // The chapter score is TotalScore + Score, so it includes the level that just ended.
            if (GetChapterScore() > GetBestChapterScore()) {
                bestScoreChapter.UpdateScore(WaveManager.currentLevelName, GetChapterScore());
                bestScoreChapter.Save(WaveManager.currentLevelName, GetChapterScore());
            }
        }

        /// <summary>
        /// For every wave recorded for the current level, each captured payload whose definition
        /// has a stat type other than None passes its count to that stat. The wave's kill count
        /// goes to BunniesBonked. After the loop, the level duration goes to SecondsPlayed and the
        /// stats are saved once.
        /// </summary>
        private void UpdateStats() {
            // GetLevel returns an empty dictionary for a level with no waves, so the loop then
            // does nothing.
            Dictionary<int, WaveScore> levelWave = GetLevel(WaveManager.currentLevelName);
            foreach (KeyValuePair<int, WaveScore> waveScore in levelWave) {
                foreach (KeyValuePair<string, int> capturedPayload in waveScore.Value.payloadCaptured) {
                    PayloadDefinition payload = PayloadTemplates.Instance.Get(capturedPayload.Key);
                    if (payload.statType == StatEnum.None) {
                        continue;
                    }
                    stats.UpdateStat(StatType.GetFromEnum(payload.statType), capturedPayload.Value);
                }
                stats.UpdateStat(StatType.BunniesBonked, waveScore.Value.entitiesKilled);
            }

            float levelDuration = WaveTemplates.Instance.getLevelDuration(WaveManager.currentLevelName);
            // The duration is floored to whole seconds: 93.7 becomes 93.
            stats.UpdateStat(StatType.SecondsPlayed, UnityEngine.Mathf.FloorToInt(levelDuration));
            stats.Save();
        }

        /// <summary>
        /// Sends four stored stat values to the leaderboards. Then it sends eight achievements,
        /// each with the value of the stat that GetStatType maps it to. All values come from the
        /// local stats, so they reflect whatever has been loaded or updated so far.
        /// </summary>
        internal void UpdateRemoteScore() {
            List<StatType> levelStats = new List<StatType>();
            levelStats.Add(StatType.SavannahBestLevel);
            levelStats.Add(StatType.AtSeaBestLevel);
            levelStats.Add(StatType.InSpaceBestLevel);
            levelStats.Add(StatType.BunniesBonked);
            foreach (StatType stat in levelStats) {
                LeaderboardsManager.Instance.SubmitScore(stat.GetGoogleCode(),stats.GetScore(stat));
            }

            List<Achievement> levelAchievements = new List<Achievement>();
            levelAchievements.Add(Achievement.SafariHunter);
            levelAchievements.Add(Achievement.PirateKing);
            levelAchievements.Add(Achievement.SpaceMan);
            levelAchievements.Add(Achievement.PieOverload);
            levelAchievements.Add(Achievement.DiamondFever);
            levelAchievements.Add(Achievement.SushiSlicer);
            levelAchievements.Add(Achievement.HatLover);
            levelAchievements.Add(Achievement.KrystalShock);

            foreach (Achievement achievement in levelAchievements) {
                LeaderboardsManager.Instance.SubmitAchievement(achievement.GetGoogleCode(), stats.GetScore(achievement.GetStatType()));
            }

        }

        /// <summary>
        /// Only saves the achievement store; nothing is counted here.
        /// </summary>
        private void UpdateAchievements() {
            achievements.Save();
        }

        /// <summary>
        /// The test is inclusive: with a threshold of 100, a stat of 100 unlocks. Every call logs
        /// the stat value.
        /// </summary>
        internal bool IsAchievementUnlocked(Achievement achievement, StatType stat) {
            int inStatScore = GetStatScore(stat);
            UnityEngine.Debug.Log("Score for stat " + stat.GetName() + " : " + inStatScore);
            if (inStatScore >= achievement.GetScoreToUnlock()) {
                return true;
            }
            return false;
        }

        internal int GetAchievementScore(Achievement achievement) {
            return achievements.GetScore(achievement);
        }

        internal int GetStatScore(StatType stat) {
            return stats.GetScore(stat);
        }

        /// <summary>
        /// Clears the wave counters of WaveManager.currentLevelName as it stands when this is
        /// called. Score then moves into TotalScore: Total 1200 and Score 300 become 1500 and 0.
        /// AddToScore(0) posts the zeroed score to listeners.
        /// </summary>
        internal void NewLevel() {
            ResetWaveScore(WaveManager.currentLevelName);
            levelScore.TotalScore += levelScore.Score;
            levelScore.Score = 0;
            AddToScore(0);
        }

        /// <summary>
        /// Keeps TotalScore and the wave counters; only the level's running score restarts.
        /// </summary>
        internal void RetryLevel() {
            levelScore.Score = 0;
        }

        /// <summary>
        /// Negative amounts are allowed but the score is clamped at zero: 50 plus -80 gives 0, and
        /// listeners get the clamped value.
        /// </summary>
        internal void AddToScore(int score) {
            levelScore.Score += score;
            if (levelScore.Score < 0) {
                levelScore.Score = 0;
            }
            notificationScore.userInfo = levelScore.Score;
            NotificationCenter.defaultCenter.postNotification(notificationScore);
        }

        internal int GetChapterScore() {
            return levelScore.TotalScore + levelScore.Score;
        }

        internal int GetLevelScore() {
            return levelScore.Score;
        }

        internal int GetBestLevelScore() {
            return bestScoreLevel.GetScore(WaveManager.currentLevelName, WaveManager.currentLevelNumber);
        }

        internal int GetBestChapterScore() {
            return GetBestChapterScore(WaveManager.currentLevelName);
        }

        internal int GetBestChapterScore(Level levelName) {
            return bestScoreChapter.GetScore(levelName);
        }

        internal int GetBestChapterLevel() {
            return GetBestChapterLevel(WaveManager.currentLevelName);
        }

        internal int GetBestChapterLevel(Level levelName) {
            return bestLevelChapter.GetScore(levelName);
        }

        /// <summary>
        /// The objective grows by one increment per level after the first: base 1000 and increment
        /// 250 give 1500 at level 3, and the base itself at level 1.
        /// </summary>
        internal int GetScoreObjective() {
            int objective = LevelTemplates.GetCurrentLevel().objective;
            int increment = LevelTemplates.GetCurrentLevel().objectiveIncrements;
            return objective + (WaveManager.currentLevelNumber-1) * increment;
        }

        /// <summary>
        /// For Best, the best comes from WaveManager's current level rather than the arguments, and
        /// it is compared with the summed BasicScore of the waves. A higher sum gives "NEW BEST!",
        /// a best of 0 gives an empty string, and otherwise the text is "BEST&gt; " and the number.
        /// </summary>
        private string GetTotalFormated(Level levelName, int levelNumber, ScoreField field) {
            int total = GetTotal(levelName, levelNumber, field);

            if (field == ScoreField.Best) {
                int score = GetTotal(levelName, levelNumber, ScoreField.BasicScore);
                if (score > total) {
                    return "NEW BEST!";
                }
                if (total == 0) {
                    return string.Empty;
                }
                return "BEST> " + total;
            }

            return total.ToString();
        }

        /// <summary>
        /// Creates the wave entry if it is missing; a payload id that is not present counts as 0.
        /// </summary>
        internal int GetTotalPayloadSpawned(Level levelName, int waveNumber, string payloadId) {
            WaveScore waveScore = GetWave(levelName, waveNumber);
            return GetTotalPayloadSpawned(waveScore, payloadId);
        }

        private int GetTotalPayloadSpawned(WaveScore waveScore, string payloadId) {
            if (waveScore.payloadSpawned.ContainsKey(payloadId)) {
                return waveScore.payloadSpawned[payloadId];
            }
            return 0;
        }

        /// <summary>
        /// A payload that was never captured gives 0 rather than throwing.
        /// </summary>
        internal int GetTotalPayloadCaptured(Level levelName, int waveNumber, string payloadId) {
            WaveScore waveScore = GetWave(levelName, waveNumber);
            if (waveScore.payloadCaptured.ContainsKey(payloadId)) {
                return waveScore.payloadCaptured[payloadId];
            }
            return 0;
        }

        /// <summary>
        /// Sums one field over all recorded waves of the level. Best short-circuits to the stored
        /// best, and any other field not listed adds nothing, so it gives 0.
        /// </summary>
        private int GetTotal(Level levelName, int levelNumber, ScoreField field) {

            if (field == ScoreField.Best) {
                return GetBestLevelScore();
            }

            int total = 0;
            Dictionary<int, WaveScore> levelWave = GetLevel(levelName);
            foreach (KeyValuePair<int, WaveScore> wave in levelWave) {
                switch (field) {
                    case ScoreField.BasicScore:
                        total += wave.Value.basicScore;
                        break;
                    case ScoreField.EntitiesKilled:
                        total += wave.Value.entitiesKilled;
                        break;
                    case ScoreField.EntitiesSpawned:
                        total += wave.Value.entitiesSpawned;
                        break;
                    default:
                        break;
                }
            }
            return total;
        }

        /// <summary>
        /// The wave template's challenge payload and action decide what a perfect result is for
        /// this wave.
        /// </summary>
        private int GetGoalPerfect(Level levelName, int waveNumber) {
            Wave wave = WaveTemplates.Instance.getWave(levelName, waveNumber);
            WaveScore waveScore = GetWave(levelName, waveNumber);
            PayloadDefinition payload = PayloadTemplates.Instance.Get(wave.challengePayload);
            return GetObjectivePerfect(wave, waveScore, payload);
        }

        /// <summary>
        /// Returns captured or killed over the perfect value: 6 of 8 gives 0.75. A perfect value of
        /// 0, such as no payload spawned, returns 0 instead of dividing by zero.
        /// </summary>
        private float GetGoalSuccesRatio(Level levelName, int waveNumber) {
            Wave wave = WaveTemplates.Instance.getWave(levelName, waveNumber);
            WaveScore waveScore = GetWave(levelName, waveNumber);
            PayloadDefinition payload = PayloadTemplates.Instance.Get(wave.challengePayload);
            int score = GetObjectiveScore(wave, waveScore, payload);
            int goalScore = GetObjectivePerfect(wave, waveScore, payload);
            if (goalScore == 0) {
                return 0;
            }
            else {
                return (float)score / goalScore;
            }
        }

        /// <summary>
        /// Builds text such as "6/8" followed by CRLF.
        /// </summary>
        private string GetObjectiveResult(Level levelName, int waveNumber) {
            Wave wave = WaveTemplates.Instance.getWave(levelName, waveNumber);
            WaveScore waveScore = GetWave(levelName, waveNumber);
            PayloadDefinition payload = PayloadTemplates.Instance.Get(wave.challengePayload);
            string score = string.Empty;

            score += GetObjectiveScore(wave, waveScore, payload);
            score += "/";
            score += GetObjectivePerfect(wave, waveScore, payload);
            score += "\r\n";

            return score;
        }

        /// <summary>
        /// Counts the wave's result for its challenge: Capture and Explode read the challenge
        /// payload's entry by name, and Entities_Killed reads the kill count. Other actions and
        /// missing entries give 0.
        /// </summary>
        private int GetObjectiveScore(Wave wave, WaveScore waveScore, PayloadDefinition payload) {
            switch (wave.challengeAction) {
                case ChallengeAction.Capture:
                    if(waveScore.payloadCaptured.ContainsKey(payload.name)){
                        return waveScore.payloadCaptured[payload.name];
                    }
                    return 0;
                case ChallengeAction.Explode:
                    if(waveScore.payloadExploded.ContainsKey(payload.name)){
                        return waveScore.payloadExploded[payload.name];
                    }
                    return 0;
                case ChallengeAction.Entities_Killed:
                    return waveScore.entitiesKilled;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Perfect means everything that appeared: the spawned count of the payload for both
        /// Capture and Explode, and the spawned entities for Entities_Killed.
        /// </summary>
        private int GetObjectivePerfect(Wave wave, WaveScore waveScore, PayloadDefinition payload) {
            switch (wave.challengeAction) {
                case ChallengeAction.Capture:
                    return GetTotalPayloadSpawned(waveScore, payload.name);
                case ChallengeAction.Explode:
                    return GetTotalPayloadSpawned(waveScore, payload.name);
                case ChallengeAction.Entities_Killed:
                    return waveScore.entitiesSpawned;
                default:
                    return 0;
            }
        }
    }

    class LevelScore {

        public LevelScore() {
        }

        internal int Score {
            get;
            set;
        }

        internal int TotalScore {
            get;
            set;
        }
    }

    /// <summary>
    /// Counters for one wave. The payload dictionaries map a payload id to a count, and their
    /// private setters mean they are never replaced from outside, though their contents can change.
    /// waveNumber is not set here, so it starts at 0.
    /// </summary>
    class WaveScore {

        internal WaveScore() {
            basicScore = 0;
            entitiesSpawned = 0;
            entitiesKilled = 0;
            payloadSpawned = new Dictionary<string, int>();
            payloadExploded = new Dictionary<string, int>();
            payloadCaptured = new Dictionary<string, int>();
        }

        internal int waveNumber {
            get;
            set;
        }

        internal int basicScore {
            get;
            set;
        }

        internal int entitiesSpawned {
            get;
            set;
        }

        internal int entitiesKilled {
            get;
            set;
        }

        internal Dictionary<string, int> payloadSpawned {
            get;
            private set;
        }

        internal Dictionary<string, int> payloadExploded {
            get;
            private set;
        }

        internal Dictionary<string, int> payloadCaptured {
            get;
            private set;
        }
    }

}
