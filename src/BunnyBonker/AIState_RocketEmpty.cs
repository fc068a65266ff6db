/*
 * Emptied-rocket state. It opens the belt, drops the passengers, plays the burst sound, then
 * finishes the flight to targetPos with a linear tween whose length shrinks with the share of the
 * path still left.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_RocketEmpty : AIState_Rocket {
		
		internal AIState_RocketEmpty (Rocket owner){
			this.owner = owner;
			this.id = AIStatesTypes.RocketEmpty;
			this.nextState = AIStatesTypes.Deactivate;
		}
		
		internal override void OnEnter () {
			base.OnEnter ();
			Rocket rocket	= (Rocket) owner;

			// Fire - Start
			rocket.belt.SetActive(false);
			rocket.beltOpen.SetActive(true);

			rocket.DropPassengers();

			HelperSound.PlaySound(SoundNames.RocketBurst);

			Animate();
		}
		

		private void Animate(){
			Rocket rocket	= (Rocket) owner;

			// Stops the running flight tween before the shorter one replaces it.
			Go.killAllTweensWithTarget(owner.transform);	
			
			float distanceTotal		= Vector3.Distance(rocket.startPos, rocket.targetPos);
			float distanceLeft	= Vector3.Distance(owner.transform.position, rocket.targetPos);
			
			float factor			= distanceLeft / distanceTotal;
			
			// animTime is 5/3.5 times the remaining share, so a rocket halfway along gets about
			// 0.71 seconds.
			float animTime			= (5.0f * factor / 3.5f);
			
			GoTweenConfig config	= new GoTweenConfig().position(rocket.targetPos);
			config.easeType			= GoEaseType.Linear;
			config.onCompleteHandler += OnAnimationComplete;
			
			Go.to (owner.transform, animTime, config);
		}
		
		
	}
}
