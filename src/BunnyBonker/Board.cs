/*
 * Drives one modal panel: showing it, letting the player or a countdown dismiss it, and then
 * telling the owning GameLoop what to do next. Show marks the board active and current, either at
 * once or after showDelay through timerDelay. DoShow then subscribes the click handler, starts the
 * auto-advance timer and plays the sound and the in-transition. Hide resets the board, plays the
 * out-transition and dispatches nextEvent to the owner, which is how boards chain into one
 * another. Both timers advance only inside Update, so the owner has to keep calling it while a
 * board is shown.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker
{
	internal class Board
	{
		internal GameLoop owner;
		tk2dUIItem clickZone;
		internal bool autoNext;
		internal bool hideHud;
		internal NextEvent nextEvent;
		internal GameObject panel;
		internal SoundNames playOnShow;
		internal float showDelay;
		/// <summary>
		/// Seconds before an autoNext board hides itself; the countdown starts in DoShow.
		/// </summary>
		internal float autoNextCountdown = 3.0f;
		internal TransitionType transitionIn = TransitionType.MoveIn;
		internal TransitionType transitionOut = TransitionType.MoveOut;
		/// <summary>
		/// Clicks are ignored for this long after DoShow. If DoShow runs at Time.time 10.0,
		/// canClickAtTime becomes 10.6 and earlier clicks do nothing.
		/// </summary>
		float timeMinBeforeClick = 0.6f;

		bool clickable;
		bool active;
		float canClickAtTime;
		Timer timer;
		Timer timerDelay;

		internal Board (tk2dUIItem uiItem)
		{
			clickZone = uiItem;
			timer = new Timer ();
			timer.TimerStop = OnTimerComplete;
			timerDelay = new Timer ();
			timerDelay.TimerStop = OnTimerDelayComplete;
		}

		/// <summary>
		/// Unsubscribing here keeps each DoShow adding exactly one OnClick handler, so a board that
		/// is shown again never gets duplicate handlers. Removing a handler that was never added is
		/// a no-op in C#.
		/// </summary>
		internal void Reset ()
		{
			clickable = false;
			active = false;

			if (clickZone != null) {
				clickZone.OnClick -= OnClick;
			}

			timer.CancelTimer ();
			timerDelay.CancelTimer ();
		}

		internal void Show ()
		{
			owner.currentBoard = this;
			active = true;

			if (showDelay > 0) {
				timerDelay.StartTimer (showDelay);
			} else {
				DoShow ();
			}
		}

		internal void DoShow ()
		{
			if (nextEvent == NextEvent.None) {
				clickable = false;
			} else {
				clickable = true;
				canClickAtTime = timeMinBeforeClick + Time.time;
				clickZone.OnClick += OnClick;
			}

			if (hideHud) {
				HudManager.Instance.HideGameHud ();
			}

			if (autoNext) {
				timer.StartTimer (autoNextCountdown);
			}		

			HelperSound.PlaySound (playOnShow);
			PlayTransition (transitionIn);
		}

		/// <summary>
		/// Returns early for inactive boards, so no timer fires after Reset or Hide.
		/// </summary>
		internal void Update ()
		{
			if(!active)
				return;
			
			if (autoNext) {
				timer.UpdateTimer ();
			}
			if (showDelay > 0) {
				timerDelay.UpdateTimer ();
			}
		}

		void OnClick ()
		{
			if (!CanClick ()) {
				return;
			}
			Hide ();
		}

		/// <summary>
		/// The active check makes Hide run once even when a click and the countdown both reach it.
		/// Reset clears active before nextEvent is dispatched, so the owner can show another board,
		/// or this one, during the dispatch.
		/// </summary>
		internal void Hide ()
		{
			if(!active)
				return;
			
			Reset ();
			PlayTransition (transitionOut);

			switch (nextEvent) {
			case NextEvent.ShowBonk:
				owner.ShowBonk ();
				break;
			case NextEvent.StartWave:
				owner.PrepareNextWave ();
				break;
			case NextEvent.ShowScore:
				owner.ShowScore ();
				break;	
			case NextEvent.ShowLevelTitle:
				owner.ShowLevelTitle ();
				break;
			case NextEvent.ShowLevelOutro:
				owner.ShowLevelOutro ();
				break;	
			}
		}

		bool CanClick ()
		{
			if(!clickable || !active)
			   return false;

			if (Time.time < canClickAtTime) {
				return false;
			}

			return true;
		}

		void PlayTransition (TransitionType transition)
		{
			switch (transition) {
			case TransitionType.ScaleIn:
				HelperAnimate.Instance.ScaleIn (panel);
				break;
			case TransitionType.ScaleOut:
				HelperAnimate.Instance.ScaleOut (panel);
				break;
			case TransitionType.MoveIn:
				HelperAnimate.Instance.MoveIn (panel);
				break;
			case TransitionType.MoveOut:
				HelperAnimate.Instance.MoveOut (panel);
				break;	
			case TransitionType.DropDown:
				HelperAnimate.Instance.DropDown (panel);
				break;	
			case TransitionType.MoveUp:
				HelperAnimate.Instance.MoveUp (panel);
				break;	
			}
		}

		/// <summary>
		/// Auto-advance only applies to clickable boards, meaning boards whose nextEvent is not
		/// None, and only while the panel's own active flag is still set.
		/// </summary>
		void OnTimerComplete ()
		{
			// if not active than skip
			if (!clickable || !active) {
				return;
			}
			if (!panel.activeSelf) {
				return;
			}

			Hide ();
		}

		void OnTimerDelayComplete ()
		{
			// this board may have been removed in between
			if (!active) {
				return;
			}

			DoShow ();
		}
	}
}
