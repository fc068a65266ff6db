/*
 * On entry, stops the rocket's tweens and moves it to a point 80 units from the magnet tip, at the
 * angle measured between the rocket and the tip. The rocket is given the angle from that point to
 * the tip.
 */
using UnityEngine;
using GarsaLio;


namespace BunnyBonker {
	internal class AIState_RocketAntiGravity : AIState_Rocket {

		internal AIState_RocketAntiGravity (Rocket owner){
			this.owner = owner;
			this.id = AIStatesTypes.RocketAntiGravity;
			this.nextState = AIStatesTypes.Deactivate;
		}
		
		internal override void OnEnter () {
			base.OnEnter ();
			
			Rocket	rocket		= (Rocket) owner;
			Vector3 target		= HudManager.Instance.GetMagnetTip();

			// Killing the running flight tweens first keeps them from moving the rocket against
			// the magnet move.
			Go.killAllTweensWithTarget(rocket.gameObject.transform);
			
			float angleToTarget	= HelperPosition.AngleFromFromTwoPoints(rocket.transform.position, target);
			Vector3 onCircle = HelperPosition.GetPointOnCircle(target, 80, angleToTarget);
			
			float angleForGoal	= HelperPosition.AngleFromFromTwoPoints(onCircle, target, false);

			rocket.MoveToMagnet(onCircle, angleForGoal);
		}
		

	}
}
