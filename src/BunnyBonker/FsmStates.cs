/*
 * Defines the states a Bunny's state machine moves through: floating with an optional delayed
 * throw, tweening back to its start position to hide, reacting to a hit, and rising or drifting
 * under anti-gravity. Each state keeps its owner FsmEntity and an active flag that OnEnter sets
 * and OnExit clears. The base tween and timer callbacks check that flag and then call
 * owner.ChangeState with nextState, so a callback that fires after the state was left does
 * nothing. The hit state chooses nextState from what the bunny still carries, and its gravity and
 * no-gravity subclasses decide which states those are and how the bunny moves.
 */
using UnityEngine;
using GarsaLio;
using PathologicalGames;

namespace BunnyBonker
{
    abstract internal class AIState
    {

        /// <summary>
        /// Set in each concrete state's constructor to the AIStatesTypes value that state
        /// represents.
        /// </summary>
        internal AIStatesTypes id;
        /// <summary>
        /// Target that the completion callbacks pass to owner.ChangeState; a state that never
        /// assigns it keeps the enum's default value.
        /// </summary>
        protected AIStatesTypes nextState;
        protected FsmEntity owner;
        /// <summary>
        /// True only between OnEnter and OnExit; the base callbacks read it so that tweens or
        /// timers finishing late are ignored.
        /// </summary>
        protected bool active;
        internal bool allowReEntry = true;

        virtual internal void OnEnter()
        {
            active = true;
        }

        virtual internal void OnExit()
        {
            active = false;

        }

        virtual internal void Update()
        {

        }


        // GOTWEEN
        virtual protected void OnAnimationComplete(AbstractGoTween tween)
        {
            if (!this.active)
            {
                return;
            }
            owner.ChangeState(this.nextState);
        }




        // TIMER
        virtual internal void OnTimerComplete()
        {

            if (!this.active)
            {
                return;
            }
            owner.ChangeState(this.nextState);
        }

        internal AIStatesTypes GetNextState()
        {
            return this.nextState;
        }
        

    }




    // *****************************
    // AI - Bunny
    // *****************************
    internal class AIState_Bunny : AIState
    {

    }





	// FLOATING
	internal class AIState_Floating : AIState_Bunny
	{
		
		/// <summary>
		/// Time.time at which the pending throw fires; chosen on entry.
		/// </summary>
		float throwAtTime;
		/// <summary>
		/// willThrow is copied from the bunny on every entry, and hasThrown keeps PrepareThrow to
		/// one call per entry.
		/// </summary>
		bool willThrow = false;
		bool hasThrown = false;

		internal AIState_Floating(Bunny owner)
		{
			
			this.owner = owner;
			id = AIStatesTypes.Floating;
		}
		

		internal override void OnEnter(){

            base.OnEnter();

            Bunny bunny = (Bunny)this.owner;

            bunny.inAvehicule = false;

            // Throw?
            willThrow = bunny.willThrow;
            // The throw is scheduled 0.1 to 2 seconds after entry; entering at Time.time 10 with a
            // draw of 1.5 throws at 11.5.
            if (willThrow)
            {
                hasThrown = false;
                throwAtTime = Time.time + UnityEngine.Random.Range(0.1f, 2f);
            }

            // Only specie 0, the kind the anti-gravity state calls regular bunnies, shows empty
            // hands, and only when it carries no payload.
            if (bunny.specie == 0)
            {
                if(bunny.hasPayload == false)
                {
                    bunny.SetHandsEmpty(true);
                }
            }

		}


		/// <summary>
		/// Runs every frame while the state is current, waits for throwAtTime and then triggers the
		/// throw once; Floating itself never calls ChangeState.
		/// </summary>
		internal override void Update(){

			if (!active) {
				return;
			}

			// Throw only once
            if (hasThrown)
            {
                return;
            }

            if (willThrow)
            {
                if (Time.time < throwAtTime)
                {
                    return;
                }
                else
                {
                    hasThrown = true;
                    Bunny bunny = (Bunny)this.owner;
                    bunny.PrepareThrow();
                    
                }

            }

			
		}

	}



	// HIDE
	internal class AIState_Hide : AIState_Bunny
	{
		
		internal AIState_Hide(Bunny owner)
		{
			this.owner = owner;
			id = AIStatesTypes.Hide;
			// Once the hide tween finishes, the base OnAnimationComplete moves the bunny to
			// Deactivate.
			nextState = AIStatesTypes.Deactivate;
		}

		internal override void OnEnter(){
            base.OnEnter();
                
				this.AnimHide();
			
		}
		
		internal override void OnExit(){
            base.OnExit();
		}
		
		
		// Animation
		// ------------------------------------------------------------------------------
		void AnimHide(){
			
			Bunny bun = (Bunny) owner;
            
			
			float distance = Vector3.Distance(owner.transform.localPosition,bun.startPos);
            // Duration grows with the distance left and with bun.speed: 200 units at speed 1 takes
            // 0.75 s, and 100 units at speed 2 also takes 0.75 s.
            float duration = 0.75f * bun.speed * (distance / 200f);
            
			GoTweenConfig config = new GoTweenConfig()
                .localPosition(bun.startPos,false);
			config.easeType = GoEaseType.QuadIn;
            // Uses the game's global time scale so the tween keeps pace with the rest of play.
            config.timeScale = GameStatic.GetTimeScale();
            
			config.onCompleteHandler += this.OnAnimationComplete;
			Go.to(owner.transform,duration,config);

		}
		
	}




	internal class AIState_Hit : AIState_Bunny
	{

        /// <summary>
        /// The state entered for each hit outcome; the subclass constructors fill these in.
        /// </summary>
        protected AIStatesTypes stateAfterHitHat;
        protected AIStatesTypes stateAfterHitPayload;
        protected AIStatesTypes stateAfterHitBonus;

        
		internal AIState_Hit(Bunny owner)
		{
			this.owner = owner;
			id = AIStatesTypes.Hit;
		}
		

        internal override void OnEnter()
        {
            base.OnEnter();
            this.ApplyHit();
        }

        // GRAVITY AND NONGRAVITY
        internal void ApplyHit()
        {
            Bunny bunny = (Bunny)owner;
            // Counts hits on this bunny; bonus species compare it with lifePoints to decide when
            // they are removed.
            bunny.comboHit++;

            if (bunny.specie == 0)
            {
                this.ApplyNormalHit();
            }
            else
            {
                this.ApplyBonusHit();
            }


        }


        // GRAVITY AND NOGRAVITY
        private void ApplyNormalHit()
        {
            // Each hit strips one layer: hat, then payload, then the bunny. With a hat and a
            // payload it bounces toward stateAfterHitHat. Losing the hat while holding no payload,
            // or losing the payload, drops it toward stateAfterHitPayload. With neither it is
            // removed.
            Bunny bunny = (Bunny)owner;

            // Has a hat
            if (bunny.hasAHat == true)
            {
                // drop the hat
                bunny.DropHat();

                // still has a payload
                if (bunny.hasPayload == true)
                {
                    // Assigned before BounceEntity because the bounce tween's completion reads
                    // nextState.
                    this.nextState = this.stateAfterHitHat;
                    this.BounceEntity();
                }
                // no no payload
                else
                {
                    // Assigned before DropEntity because the gravity subclass's DropEntity
                    // switches to nextState at once.
                    this.nextState = this.stateAfterHitPayload;
                    this.DropEntity();
                }
            }
            // no more hat
            else
            {


                // with payload
                if (bunny.hasPayload == true)
                {
                    bunny.DropPayload(true);
                    this.nextState = this.stateAfterHitPayload;
                    this.DropEntity();

                }
                // no more payload
                else
                {
                    this.RemoveBunny();
                }

            }
        }

        private void ApplyBonusHit()
        {
            Bunny bunny = (Bunny)owner;

            // still life to remove
            if (bunny.comboHit < bunny.lifePoints)
            {
                nextState = this.stateAfterHitBonus;
                this.SchockEntity();
            }
            // no more life in bonus
            else
            {
                this.RemoveBunny();
            }
        }

        virtual protected void DropEntity() {
            HelperSound.PlaySound(SoundNames.Pos2);
        }
        virtual protected void BounceEntity()
        {
            HelperSound.PlaySound(SoundNames.Pos2);
        }

        /// <summary>
        /// Shakes the bunny's root by 15 units times its scale for 0.5 s; when the shake ends, the
        /// base callback moves to stateAfterHitBonus.
        /// </summary>
        private void SchockEntity()
        {
            Bunny bunny = (Bunny)owner;
            this.AnimShocked(bunny.root.transform,  bunny.GetScale(),15f,15f,0.5f);

            bunny.PlayFxComboHit();
            HelperSound.PlaySound(SoundNames.TamTam);
            
        }

        protected void RemoveBunny()
        {
            // Deactivate becomes nextState so any pending completion ends the bunny's state
            // machine. Specie 0 scores 10 on removal and every other specie scores 50.
            this.nextState = AIStatesTypes.Deactivate;
            Bunny bunny = (Bunny)owner;

            int boomScore;
            if (bunny.specie == 0)
            {
                boomScore = 10;
            }
            else
            {
                boomScore = 50;
            }
            bunny.Remove(boomScore);
        }





        internal void AnimBounceUp(GameObject go, float scale, float height = 80f)
        {
            // Earlier tweens on the object are killed first so only the bounce drives its
            // position.
            Go.killAllTweensWithTarget(go.transform);

            // Adjust with scale
            height = height * scale;
            // Height and duration both follow the scale: a height of 100 at scale 1 rises 100
            // units in 100/80 × 0.35 = 0.4375 s, and at scale 0.5 it rises 50 units in 0.21875 s.
            float duration = ((height / 80f)) * 0.35f;

            GoTweenConfig config = new GoTweenConfig()
                .localPosition(new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + height, go.transform.localPosition.z), false);
            config.easeType = GoEaseType.QuadOut;
            config.timeScale = GameStatic.GetTimeScale();

            // The end of the rise calls ChangeState with nextState.
            config.onCompleteHandler += this.OnAnimationComplete;
            Go.to(go.transform, duration, config);
        }



        /// <summary>
        /// Shake the entity when it gets hit
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="scale"></param>
        /// <param name="rangeX">X amplitude</param>
        /// <param name="rangeY">Y amplitude</param>
        /// <param name="duration">Animation duration</param>
        internal void AnimShocked(Transform transform, float scale, float rangeX = 15f, float rangeY = 15f, float duration = 0.5f)
        {
            Go.killAllTweensWithTarget(this.owner.gameObject.transform);
            GoTweenConfig config = new GoTweenConfig()
                .shake(new Vector3(rangeX * scale, rangeY * scale, 0), GoShakeType.Position, 1, true);
            config.easeType = GoEaseType.Linear;

            config.timeScale = GameStatic.GetTimeScale();
            config.onCompleteHandler += this.OnAnimationComplete;
            Go.to(transform, duration, config);
        }

	}




    internal class AIState_Hit_Gravity : AIState_Hit
    {

        internal AIState_Hit_Gravity(Bunny owner)
            :base(owner)
        {
            // With gravity, a hatless bunny that still holds its payload hides, a bunny that lost
            // its payload falls under physics, and a shaken bonus bunny hides.
            this.stateAfterHitHat = AIStatesTypes.Hide;
            this.stateAfterHitPayload = AIStatesTypes.Physic;
            this.stateAfterHitBonus = AIStatesTypes.Hide;
        }

        protected override void BounceEntity()
        {
            base.BounceEntity();
            // Bounces 100 units times the bunny's scale; the end of the rise then changes to
            // nextState.
            this.AnimBounceUp(owner.gameObject, owner.GetScale(), 100f);
        }

        protected override void DropEntity()
        {
            base.DropEntity();
            // Switches state immediately instead of waiting for a tween.
            owner.ChangeState(this.nextState);
        }
    }


    /// <summary>
    /// PARACHUTE BUNNIES
    /// </summary>
    internal class AIState_Hit_NoGravity : AIState_Hit
    {
        internal AIState_Hit_NoGravity(Bunny owner)
            : base(owner)
        {
            // All three outcomes use None; after the hit the bunny moves through the random spin
            // from HelperPhysic, and a bonus shake's completion changes to None.
            this.stateAfterHitHat = AIStatesTypes.None;
            this.stateAfterHitPayload = AIStatesTypes.None;
            this.stateAfterHitBonus = AIStatesTypes.None;
        }

        // throw bunny
        protected override void BounceEntity()
        {
            base.BounceEntity();
            this.Throw(this.owner.gameObject);
        }

        // throw bunny
        protected override void DropEntity()
        {
            base.DropEntity();
            this.Throw(this.owner.gameObject);
        }

        

        private void Throw(GameObject go)
        {
            HelperPhysic.RandomSpinNoGravity(go);
            
        }
    }



    internal class AIState_AntiGravity : AIState_Bunny
    {

        internal AIState_AntiGravity(Bunny owner)
        {
            this.owner = owner;
            id = AIStatesTypes.AntiGravity;

            // nextState is fixed when the state is built, from the level current at that moment:
            // Physic with gravity, Floating without.
            LevelDefenition current = LevelTemplates.GetCurrentLevel();

            // Next state depends on the level's gravity
            if (current.useGravity)
            {
                nextState = AIStatesTypes.Physic;
            }
            else
            {
                nextState = AIStatesTypes.Floating;
            }
        }

        internal override void OnEnter()
        {
            base.OnEnter();

            Bunny bun = (Bunny)this.owner;
            if ((bun.hasPayload == false) && (bun.specie == 0) ) // Just for regular bunnys
            {
                bun.SetHandsEmpty(true);
            }

            // Without gravity the bunny heads to the magnet; with gravity it is tweened upward and
            // then shaken.
            if (LevelTemplates.GetCurrentLevel().useGravity == false)
            {
                bun.MoveToMagnet();
            }
            else
            {
                float maxY;
                if (LevelTemplates.GetCurrentLevel().useGravity)
                {
                    maxY = ScreenLayout.GetScreenTop();
                }
                else
                {
                    maxY = ScreenLayout.GetScreenYcenter();
                }

                Vector3 gotweenTarget = bun.gameObject.transform.position;
                // With gravity maxY is the screen top, so the target y lands 125 to 200 units
                // below it, for example 800 to 875 when the top is at 1000; x and z are kept.
                gotweenTarget.y = UnityEngine.Random.Range(ScreenLayout.GetScreenTop() - 125f, maxY - 200f);

                Go.killAllTweensWithTarget(bun.gameObject.transform);

                GoTweenConfig config = new GoTweenConfig()
                    .position(gotweenTarget, false);
                config.easeType = GoEaseType.QuadOut;

                config.onCompleteHandler += this.OnAnimationComplete;
                // A 0.15 s rise; its completion runs the override below, not the base state
                // change.
                Go.to(bun.gameObject.transform, 0.15f, config);
            }

            // The life saver is dropped on both paths.
            bun.DropLifeSaver();

        }

        /// <summary>
        /// Ending the rise starts a 3 s shake instead of calling ChangeState, so the bunny stays in
        /// AntiGravity until another caller changes its state.
        /// </summary>
        protected override void OnAnimationComplete(AbstractGoTween tween)
        {
            HelperAnimate.AnimShocked(this.owner.gameObject, 1f, 3f, 3f, 3f);
        }



        internal override void OnExit()
        {
            // Killing tweens on exit stops the rise or the shake once the state is left.
            Go.killAllTweensWithTarget(owner.transform);
            base.OnExit();

            // clear any residual gravity
            if (LevelTemplates.GetCurrentLevel().useGravity == false)
            {
                // Without gravity, the bunny gets a soft random spin as it leaves the state.
                HelperPhysic.RandomSoftSpinNoGravity(owner.gameObject);
            }
            
        }

    }

    
}
