/*
 * Physics state that turns on the bunny's gravity and throws it with a force picked by its scale,
 * so smaller bunnies get a stronger push. Deactivate is the next state.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_Physic : AIState_Bunny {

		internal AIState_Physic (Bunny owner){
			this.owner = owner;
			this.id = AIStatesTypes.Physic;
			this.nextState = AIStatesTypes.Deactivate;
		}

		internal override void OnEnter () {			
			base.OnEnter ();

			Bunny  bunny		= (Bunny) owner;

			bunny.SetGravity(true);

			float scale		= bunny.GetScale();

			float force;

			// Scale 0.4 gives 650, scale 0.7 gives 480, and scale 1.0 or more gives 250.
			if(scale < 0.5f)
				force			= 650;
			else if(scale < 1.0f)
				force			= 480;
			else
				force			= 250;

			GarsaLio.HelperPhysic.Throw(bunny.gameObject, force, force, 0, .4f, 1, 0, true, 20, 180);

			Animate ();
		}
		
		internal override void OnExit () {
			
			base.OnExit ();
		}
		


		private void Animate(){
		}

	}
}
