using System;
using UnityEngine;


namespace GarsaLio
{
/// <summary>
/// A countdown driven by UpdateTimer calls that listens for game pause and resume. TimerUpdate
/// fires only when the whole number of seconds changes.
/// </summary>
public class Timer {
	
	float  startTime = 0;
	private float timerDuration = 0;
	private float timeLeft;
	private int _secondsLeft;
	
	private int minutesLeft;

	
	private int lastUpdate = 0;
	
	private bool timerRunning = false; 
	
	private float pausedTime;

	private bool runningBeforePause;


	public Action TimerStop;
	public Action<int> TimerUpdate;

	protected int timeBonus;


	/// <summary>
	/// The listeners are added here and never removed in this class.
	/// </summary>
	public Timer(){
		NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnPause), NotificationType.OnPauseGame);
		NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnResume), NotificationType.OnResumeGame);
	}

	private void OnTimerUpdate(int  secondsLeft ){

		// Skips notifying while the shown second is unchanged, so listeners see each second at
		// most once.
		if( lastUpdate == secondsLeft ) return;
		lastUpdate =  secondsLeft;
		if(TimerUpdate != null) 
		{
			TimerUpdate(secondsLeft);
		}

	}

	private void OnTimerStop(){

		if(TimerStop != null) 
		{
			TimerStop();
		}

	}

	private void OnPause(Notification note)
	{
		runningBeforePause = timerRunning;
		timerRunning = false;
		pausedTime = Time.time;
	}

	/// <summary>
	/// Only a timer that was running when the game was paused, and was not cancelled or stopped
	/// since, runs again.
	/// </summary>
	private void OnResume(Notification note)
	{
		timerRunning = runningBeforePause;
            // Shifts the start forward by the paused span, so time spent paused is not counted as
            // time passed.
            startTime += (Time.time - pausedTime);
	}

	///Init the timer - count down so that it will reach 0 after duration time
	public void StartTimer(float duration)
	{
		timeLeft = duration;
		timerDuration = duration;
		timerRunning = true;
		startTime = Time.time;
		pausedTime = 0.0f;
		// -1 cannot equal any ceiling of a time that is 0 or more, so the first update always
		// reaches the listeners.
		lastUpdate = -1;
		timeBonus = 0;
		// Sends the full duration right away, before any UpdateTimer call.
		UpdateTimeLeft();
	}

	///Pauses the timer so listeners do not get notified of next timer updates
	public void CancelTimer(){
		timerRunning = false;
		runningBeforePause = false;
	}

	///Pauses the timer and notifies the listener that the timer has ended
	public void StopTimer()
	{	
		timerRunning = false;
		runningBeforePause = false;

		OnTimerStop();
	}

	///Updates the local values and notifies listener with latest values
	public void UpdateTimer()
	{
		if (timerRunning == false) return;

		
		timeLeft = GetTimeLeft();
		
		// Clamps to 0 so the display never goes negative and the stop check below matches exactly.
		if (timeLeft < 0)
		{
			timeLeft = 0;
		}
		
		UpdateTimeLeft();
		
		if (timeLeft == 0)
		{
			// Runs after the final update, so listeners see 0 before TimerStop.
			StopTimer();
		}
	}
	
	///Updates the seconds and minutes left and notifies listeners
	private void UpdateTimeLeft()
	{
		// Rounds up, so 0.2 s left shows as 1 and 0 only appears once time is fully up.
		_secondsLeft = Mathf.CeilToInt(timeLeft);
            minutesLeft = Mathf.CeilToInt(timeLeft / 60.0f);
			OnTimerUpdate(_secondsLeft);
	}

	/// Returns the duration of the current timer.
	internal float GetDuration()
	{
		return timerDuration;
	}
	
	/// Returns the time the current timer is running.
	internal float GetTimePassed()
	{
		return Time.time - startTime;
	}
	
	/// Returns the time the current timer has left.
	internal float GetTimeLeft()
	{
		// Bonus extends the deadline. For example, 60 s plus a 5 s bonus after 10 s passed leaves
		// 55 s.
		return timerDuration + timeBonus - GetTimePassed();
	}

	internal int GetSecondsPassed(){

		// Uses the base duration without the bonus, so this can go negative once bonus seconds are
		// in play.
		return (int)timerDuration - _secondsLeft;
	}

	internal int GetSecondsLeft(){

		return _secondsLeft;
	}

	internal string GetTimeLeftFormated(){
		
		// For example, 125 seconds formats as "02:05".
		return string.Format("{0:00}:{1:00}", _secondsLeft / 60, _secondsLeft % 60);
	}


	//bonus time
	internal void AddTimeBonus( int bonus ){

		timeBonus += bonus;
	}

	internal int GetBonusTimeLeft(){

		// Returns the smaller of the seconds left and the bonus total.
		if( _secondsLeft <= timeBonus) return _secondsLeft;
		return timeBonus;
	}

}//end class

//----------------------------------------------
 public class TimerLevel : Timer {

		private int levelDuration;

}//end class
}//end namespace
