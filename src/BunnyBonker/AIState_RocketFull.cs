/*
 * Loaded-rocket state. On entry it claims a free depth, scales the rocket by that depth, places it
 * below the screen, spawns a bunny on its hook, and flies it in two tweens: a quick rise to a peak
 * part of the way along, then a linear flight above the screen top. After the second tween the
 * bunny is deactivated and the state changes, and OnExit frees the claimed depth.
 */
using UnityEngine;
using System.Collections.Generic;
using GarsaLio;

namespace BunnyBonker {
	internal class AIState_RocketFull : AIState_Rocket {
		
		private	float					startZ;
		private	int						spawnLayer;
		/// <summary>
		/// Z depths shared by all RocketFull states, so rockets flying at the same time avoid the
		/// same z.
		/// </summary>
		internal static	List<float>		spawnLayers		= new List<float>();
		
		/// <summary>
		/// Tells OnAnimationComplete whether the rise to the peak or the final flight has ended.
		/// </summary>
		private	bool					isPeeking;

		private float					throwAtTime;
		private bool					willThrow;
		private bool					hasThrown;
		
		
		internal AIState_RocketFull (Rocket owner){
			this.owner = owner;
			this.id = AIStatesTypes.RocketFull;
			this.nextState = AIStatesTypes.Deactivate;
		}
		
		internal override void OnEnter () {
			base.OnEnter ();

			isPeeking		= false;

			Rocket rocket	= (Rocket) owner;
			
			rocket.belt.SetActive(true);
			rocket.beltOpen.SetActive(false);
			rocket.zoneHit_Load.gameObject.SetActive(true);
			
			Animate();
		}
		
		internal override void Update () {
			if(!active)
				return;
			
			if(hasThrown)
				return;
			
			
			if(willThrow){						
				
				if(Time.time < throwAtTime)
					return;
				
				// Set before the child check, so a rocket with an empty hook does not try the
				// throw again.
				hasThrown = true;

				Rocket rocket	= (Rocket) owner;

				if(rocket.hookEntity.transform.childCount < 1)
					return;

				// Get the bunny which is over the rocket and start the throw process. 
				Transform t =  rocket.hookEntity.transform.GetChild(0);
				Bunny b = t.GetComponent<Bunny>();
				b.PrepareThrow();						
				
			}
		}

		internal override void OnExit () {
			base.OnExit ();

			if(spawnLayers.Contains(startZ))
				spawnLayers.Remove(startZ);
		}


		private void Animate(){
			Rocket rocket	= (Rocket) owner;
			
			// Up to 20 random tries. If all of them fail, the last drawn startZ is used even
			// though it is taken, and it is not added again.
			for(int i = 0; i < 20; i++){
				if( GetEmptySpawnLayer() )
					break;
			}
			
			// Each deeper layer shrinks the rocket by 7%: layer 0 is 1.0 and layer 3 is 0.79.
			rocket.scale		= 1 - (spawnLayer * 0.07f);
			
			Vector3 scale		= rocket.scalingNode.transform.localScale;
			scale.x				= rocket.scale;
			scale.y				= rocket.scale;
			rocket.scalingNode.transform.localScale = scale;
			
			
			float offscreenMargin	= 100;
			
			float startX		= UnityEngine.Random.Range(ScreenLayout.GetScreenLeft() - 300, ScreenLayout.GetScreenRight()+ 300);
			float startY		= ScreenLayout.GetScreenBottom() - offscreenMargin;
			
			// GetLeft
			rocket.startPos		= new Vector3(startX, startY,startZ);
			
			owner.transform.position = rocket.startPos;
			
			
			// Get the end point
			float destinationX;
			
			// When startX is above half of GetScreenXcenter the destination range shifts 300 left,
			// otherwise 300 right.
			if(startX > ScreenLayout.GetScreenXcenter() / 2)
				destinationX	= UnityEngine.Random.Range(ScreenLayout.GetScreenLeft() - 300, ScreenLayout.GetScreenRight() - 300);
			else
				destinationX	= UnityEngine.Random.Range(ScreenLayout.GetScreenLeft() + 300, ScreenLayout.GetScreenRight() + 300);
			
			float screenTop		= ScreenLayout.GetScreenTop();
			
			float destinationY	= screenTop + offscreenMargin;
			
			rocket.targetPos		= new Vector3(destinationX, destinationY, startZ);
			
			Vector3 peakPos		= HelperPosition.LerpByDistance(rocket.startPos, rocket.targetPos, UnityEngine.Random.Range(0.2F, 0.5f));
			
			Vector3 rotation	= owner.transform.eulerAngles;
			rotation.z			= HelperPosition.AngleFromFromTwoPoints(rocket.startPos, rocket.targetPos, false);
			owner.transform.eulerAngles = rotation;
			
			// The final linear flight lasts 7 to 10 seconds times the wave speed.
			rocket.animDuration		= UnityEngine.Random.Range(7f, 10f) * WaveManager.GetSpeed();

			Transform	bunny		= null;
			
			// Hauteur de départ du lapin.
			Vector3 hookPosition	= rocket.hookEntity.transform.position;
			
			bunny	= Spawner.SpawnRabbit(rocket.hookEntity, hookPosition, 0.6f);

			// Assign for deletion
			bunny.parent = rocket.hookEntity.transform;

			if(bunny == null)
				Debug.LogWarning("BUNNY NOT SPAWNED ON ROCKET!!!!");
			
			
			Bunny  bunnyC		= bunny.GetComponent<Bunny>();

			willThrow			= bunnyC.willThrow;
			
			if(willThrow){
				// Make sure we restart check for throw. 
				hasThrown		= false;

				// The bunny may throw between 0.1 and 2 seconds after entry.
				throwAtTime				= Time.time + UnityEngine.Random.Range(0.1f, 2);
			}
			
			bunnyC.inAvehicule  = true;
			
			GoTweenConfig	param	= new GoTweenConfig().position(peakPos);
			
			param.easeType			= GoEaseType.QuadOut;
			param.onCompleteHandler += OnAnimationComplete;
			
			// The rise to the peak always takes 0.5 seconds, and its completion starts the final
			// flight.
			Go.to (owner.transform, 0.5f, param);
			
			isPeeking			= true;
		}
		
		
		private bool GetEmptySpawnLayer(){
			
			// The int Range gives layers 0 to 3, so base z is 400 to 700, plus 0 to 50 in steps of
			// 10. For example, layer 2 with offset 30 gives z 630.
			spawnLayer			= UnityEngine.Random.Range(0, 4);
			
			float layerZ		= spawnLayer * 100 + 400;
			
			float offsetZ		= UnityEngine.Random.Range(0, 6) * 10;
			
			startZ				= layerZ + offsetZ;
			
			if(spawnLayers.Contains(startZ)) 
				return false;
			
			spawnLayers.Add(startZ);
			
			return true;
		}
		
		protected override void OnAnimationComplete(AbstractGoTween tween) {
			// Ignores completions that arrive after the state has been left.
			if(!active)
				return;

			if(isPeeking){
				isPeeking = false;
				Rocket rocket	= (Rocket) owner;
				
				GoTweenConfig	param	= new GoTweenConfig().position(rocket.targetPos);
				
				param.easeType			= GoEaseType.Linear;
				param.onCompleteHandler += OnAnimationComplete;
				
				Go.to (owner.transform, rocket.animDuration, param);
				
			}else{


				Rocket rocket	= (Rocket) owner;
				
				if(rocket.hookEntity.transform.childCount > 0){

					// Make sure we despawn the rabbit
					Transform t				=  rocket.hookEntity.transform.GetChild(0);
					t.GetComponent<Bunny>().Deactivate();
				}
				
				// Change State FIRST (for the deactivation to work)
				owner.ChangeState(nextState);			
			}			
		}

	}
}
