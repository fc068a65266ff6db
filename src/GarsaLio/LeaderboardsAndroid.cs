/*
 * Android backend for the leaderboard contract. Sign-in status, failure status and player name are
 * answered from private fields rather than by querying a service.
 */
using UnityEngine;

namespace GarsaLio
{
    /// <summary>
    /// LeaderboardsManager creates this as its remote backend and registers its delegates in its
    /// constructor.
    /// </summary>
    internal class LeaderboardsAndroid : ILeaderboards
    {
        private bool m_IsSignedIn;
        private bool signedInFailed;

        private string m_CurrentPlayerId;
        private string m_CurrentPlayerName;

        public LeaderboardsAndroid()
        {
        }

        internal override void SubmitScore(string scoreId, int score)
        {
        }

        internal override void SubmitAchievement(string achievementId, int score)
        {
        }

        internal override void RegisterDelegates()
        {
        }

        internal override void UnRegisterDelegates()
        {
        }

        internal override void SignIn()
        {
        }

        internal override void SignOut()
        {
        }

        internal override bool IsSignedIn()
        {
            // This result decides whether LeaderboardsManager shows the boards or starts a sign-in
            // instead.
            return m_IsSignedIn;
        }

        internal override bool SignedInFailed()
        {
            return signedInFailed;
        }

        internal override void LoadLeaderBoards()
        {
        }

        internal override void LoadAcheivments()
        {
        }

        internal override void ShowLeaderboards()
        {
        }

        internal override void ShowAchievements()
        {
        }

        internal override string GetPlayerName()
        {
            return m_CurrentPlayerName;
        }
    }
}
