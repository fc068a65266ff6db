/*
 * Bunny jump state. On entry it tweens the bunny up to a random height between the hook's JumpMin
 * and JumpMax markers, keeping its own x and z, then tweens it back to startPos over the same
 * time. Update calls PrepareThrow while the bunny is high enough and its random throw moment has
 * passed. Deactivate is the next state.
 */
using UnityEngine;
using System;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_Jump : AIState_Bunny {
		
		private float					throwAtTime;

		internal AIState_Jump (Bunny owner){
			this.owner		= owner;
			this.id		= AIStatesTypes.Jump;
			this.nextState	= AIStatesTypes.Deactivate;
		}

		internal override void OnEnter () {			
			base.OnEnter ();
			Bunny	bunny		= (Bunny) owner;
			Vector3 toJump		= bunny.spawnHook.JumpMax.transform.localPosition;
			float	minJump		= bunny.spawnHook.JumpMin.transform.localPosition.y;
			float	maxJump		= bunny.spawnHook.JumpMax.transform.localPosition.y;
			
			toJump.x			= owner.gameObject.transform.localPosition.x;
			
			toJump.y			= UnityEngine.Random.Range(minJump, maxJump);
			toJump.z			= owner.gameObject.transform.localPosition.z;

			float 	jumpY		= toJump.y;
			
			// Rise time scales with height and speed: speed 1 and height 200 give 2*1*0.5 = 1
			// second, and the fall uses the same time.
			float	animTime	= (2 * bunny.speed) * (jumpY / 400.0f);
			
			GoTweenConfig	param	= new GoTweenConfig().localPosition (toJump);
			param.easeType			= GoEaseType.QuadOut;
			param.timeScale			= GameStatic.GetTimeScale();
			
			Go.to (owner.transform, animTime, param);
			
			Vector3 toEscape	= bunny.startPos;
			
			GoTweenConfig	param2	= new GoTweenConfig().localPosition (toEscape);
			param2.easeType			= GoEaseType.QuadIn;
			param2.timeScale		= GameStatic.GetTimeScale();
			// Delaying the fall by animTime starts it as the rise ends, and only the fall reports
			// completion.
			param2.delay			= animTime;
			param2.onCompleteHandler += OnAnimationComplete;
			
			Go.to (owner.transform, animTime, param2);
			
			// The throw moment falls between 0.2s after entry and 0.4s before the whole jump
			// (2*animTime) ends.
			throwAtTime				= Time.time + UnityEngine.Random.Range(0.2f, animTime * 2 - 0.4f);
		}

		internal override void OnExit () {			
			base.OnExit ();
		}

		internal override void Update () {			
			if(!active)
				return;
			
			Bunny	bunny		= (Bunny) owner;
		
			if(bunny.willThrow){				
				// Throw when Y position >= 200 and time is elapsed
				if(owner.transform.localPosition.y < 200)
					return;
				
				if(Time.time < throwAtTime)
					return;
				
				bunny.PrepareThrow();

			}
						

		}
	}
}
