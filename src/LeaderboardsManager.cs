/*
 * Single access point for leaderboards, fronting an Android backend. The first access to Instance
 * builds it. The constructor creates the backend, registers its delegates and enables remote use.
 * Sign-in and show calls then pass through the remote flag and sign-in checks.
 */
using UnityEngine;
using System;

public class LeaderboardsManager
{
    private static LeaderboardsManager _instance;

    private bool useRemoteScore;

    private GarsaLio.ILeaderboards remoteScore;
    private GarsaLio.ILeaderboards localScore;

    internal LeaderboardsManager()
    {
        _instance = this;

        useRemoteScore = false;

        remoteScore = new GarsaLio.LeaderboardsAndroid ();
        remoteScore.RegisterDelegates ();

	    useRemoteScore = true;

    }

    internal static LeaderboardsManager Instance
    {
        get
        {
			if(_instance == null)
			{
				// The constructor also sets _instance, so later reads return this same object.
				_instance = new LeaderboardsManager();	
			}
            
            return _instance;
        }
    }

    internal void SignIn()
    {
        if (!useRemoteScore)
            return;

        if (remoteScore.IsSignedIn())
            return;

        try
        {
            remoteScore.SignIn();
        }
		catch(Exception error)
        {
            // Sign-in errors are logged and swallowed, so callers never see the exception.
            Debug.Log("Cant sign in to leaderboards! " + error.ToString());
        }
    }

    /// <summary>
    /// This class is not a MonoBehaviour, so Unity does not call this method; whoever owns the
    /// manager has to.
    /// </summary>
    internal void OnDestroy()
    {
        if (useRemoteScore)
        {
            remoteScore.UnRegisterDelegates();
        }
    }    

    internal bool ShowRemoteLeaderboards()
    {
        if (!useRemoteScore) return false;

        // Returns true only when the boards are shown; otherwise it starts a sign-in and returns
        // false, so the caller can try again.
        if (remoteScore.IsSignedIn())
        {
            remoteScore.ShowLeaderboards();
            return true;
        }
        else
        {
            SignIn();
            return false;
        }
    }

    internal bool ShowRemoteAchievements()
    {
        if (!useRemoteScore) return false;

        if (remoteScore.IsSignedIn())
        {
            remoteScore.ShowAchievements();
            return true;
        }
        else
        {
            SignIn();
            return false;
        }
    }

    internal void SubmitScore(string scoreId, int score)
    {
        // Forwards without checking the remote flag or the sign-in state.
        remoteScore.SubmitScore(scoreId, score);
    }

    internal void SubmitAchievement(string achievementId, int score)
    {
        remoteScore.SubmitAchievement(achievementId, score);
    }
}
