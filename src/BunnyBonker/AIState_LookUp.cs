/*
 * Look-up state that tweens the bunny to the hook's PeekTo height, keeping its own x and z, with
 * QuadOut easing. It sets Peek as the next state and hooks the completion handler.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_LookUp : AIState_Bunny {

		internal AIState_LookUp (Bunny owner){
			this.owner		= owner;
			this.id			= AIStatesTypes.LookUp;
			this.nextState	= AIStatesTypes.Peek;
		}

		internal override void OnEnter () {			
			base.OnEnter ();
			AnimLookUp();
		}

		internal override void OnExit () {			
			base.OnExit ();
		}

		private void AnimLookUp(){
			Bunny	bunny		= (Bunny) owner;
			// The tween time scales with speed: speed 2 gives 1.5 seconds.
			float	toPeek		= 0.75f * bunny.speed;
			
			Vector3 peekTo		= bunny.spawnHook.PeekTo.transform.localPosition;
			
			peekTo.x			= bunny.gameObject.transform.localPosition.x;
			peekTo.z			= bunny.gameObject.transform.localPosition.z;
			
			GoTweenConfig	param	= new GoTweenConfig().localPosition (peekTo);
			param.easeType				= GoEaseType.QuadOut;
			param.timeScale				= GameStatic.GetTimeScale();
			param.onCompleteHandler 	+= OnAnimationComplete;
			
			Go.to (owner.transform, toPeek, param);
		}

	}
}
