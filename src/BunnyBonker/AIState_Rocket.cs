/*
 * Common base type for the rocket states; it adds nothing to AIState.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_Rocket : AIState {
		
		public AIState_Rocket ( ) : base() {
			
		}
		
	}
}
