/*
 * Declares the operations a leaderboard backend must supply: sign-in state, delegate registration,
 * loading and showing leaderboards and achievements, the player name, and score and achievement
 * submission.
 */
using UnityEngine;

namespace GarsaLio
{
    /// <summary>
    /// LeaderboardsManager reaches its backend only through this type.
    /// </summary>
    internal abstract class ILeaderboards
    {
        internal abstract void SignIn();
        internal abstract void SignOut();
        internal abstract bool IsSignedIn();
        internal abstract bool SignedInFailed();
        internal abstract void RegisterDelegates();
        internal abstract void UnRegisterDelegates();
        internal abstract void LoadLeaderBoards();
        internal abstract void LoadAcheivments();
        internal abstract void ShowLeaderboards();
        internal abstract void ShowAchievements();
        internal abstract string GetPlayerName();
        internal abstract void SubmitScore(string scoreId, int score);
        internal abstract void SubmitAchievement(string achievementId, int score);    
    }
    
    internal class LeaderBoardsLocal
    {
        internal LeaderBoardsLocal()
        {
        }
    }
}
