/*
 * Peek state that holds the bunny for the wave's look duration times its speed, with a Timer
 * ticked from Update. It calls PrepareThrow once a random moment inside that window has passed.
 * Hide is the next state.
 */
using UnityEngine;
using System;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_Peek : AIState_Bunny {

		private float						throwAtTime;

		private Timer						timer;

		internal AIState_Peek (Bunny owner){
			this.owner		= owner;
			this.id		= AIStatesTypes.Peek;
			this.nextState	= AIStatesTypes.Hide;

			timer		= new Timer();
			timer.TimerStop += OnTimerComplete;

		}
		
		internal override void OnEnter () {
			
			base.OnEnter ();

			Bunny	bunny		= (Bunny) owner;

			float	timerLength	= WaveManager.currentWave.lookDuration;
			timerLength			= timerLength * bunny.speed;

			timer.StartTimer( timerLength );



			// The throw moment is drawn from the window minus 0.2s. If nothing is left, for
			// example a 0.15s look, throwAtTime 0 lets the bunny throw at once.
			float	gapTime		= timerLength - 0.2f;
			
			if(gapTime > 0){
				throwAtTime			= Time.time + UnityEngine.Random.Range(0f, gapTime);
			}else{
				throwAtTime = 0;
			}
		}
		
		
		internal override void OnExit () {
			
			base.OnExit();
			// Cancelling keeps the timer from raising TimerStop after the state has been left.
			timer.CancelTimer ();
		}
		
		internal override void Update () {
			
			if(!active)
				return;

			timer.UpdateTimer( );
			
			
			Bunny		bunny		= (Bunny) owner;
			
			if(bunny.willThrow){						
				
				if(Time.time < throwAtTime)
					return;
				
				bunny.PrepareThrow();				
				
			}
			
			
		}

	}
}
