/*
 * Spawns and drives one bunny enemy whose looks and behaviour are rolled fresh on each activation
 * from the current wave's chances and the current level's settings. Activate resets the flags,
 * then rolls, in order, jump, special species, hat, payload, throw, decoration and lifesaver. It
 * then rebuilds the state table from one of two state sets, chosen by whether the level uses
 * gravity. A tap on the hit zone requests the Hit state. Throw and the drop methods spawn a
 * separate payload object at a hook, hide the carried copy and switch the body to its empty-handed
 * sprites. Remove counts the kill and gives special bunnies an extra scatter of bonus drops before
 * the base removal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using GarsaLio;
using BunnyBonker;

using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// ChangeState in FsmEntity ignores any state id that was not added through AddState, so the states
/// this bunny can reach depend on which state set Activate registers.
/// </summary>
public class Bunny : FsmEntity {
	
	// Body parts in tk2D space
	public GameObject 				root;
	
	// Payload
	public GameObject 				Payload;
	public GameObject 				Hook_Payload;
	
	// Hat
	public GameObject				Hat;
	public GameObject				Hook_Hat;
	
	// Lifesaver
	public GameObject 				LifeSaver;
	public PayloadDefinition 		lifeSaverDefenition;
	
	// Hands
	public GameObject 				Hands;
	public tk2dSpriteAnimator		Left_Hand;
	public tk2dSpriteAnimator		Right_Hand;
	
	// Collider
	public GameObject				Collider_Belly;
	public GameObject				Collider_Head;
	
	// Sprites
	public tk2dBaseSprite			Sprite_Bunny;
	public tk2dBaseSprite 			Sprite_Hat;
	public tk2dBaseSprite			spritePayload;
	public tk2dSpriteAnimator 		spritePayloadAnimated;
	public tk2dBaseSprite			sprite_DecorationBack;
	public tk2dBaseSprite			sprite_DecorationFront;
	public tk2dSpriteAnimator 		animatedSprite;
	
	// Bunny Spawn
	internal EntitySpawnHook	spawnHook;

	// Movement logic
	private bool willJump	   		= false;
	internal bool willThrow			= false;
	/// <summary>
	/// These flags are reset in Activate and cleared again as items leave the bunny, so they always
	/// describe what is currently shown on it.
	/// </summary>
	internal bool hasPayload 		= false;
	internal bool hasAHat			= false;
	internal bool hasLifesaver		= false;
	
	// Data
	private PayloadDefinition payload = null;
	private int 			payloadTexture;
	private PayloadDefinition hat = null;
	private string			bodyTexture;
	
	// Logic variables
	internal Vector3 	startPos;
	/// <summary>
	/// Overwritten with WaveManager.GetSpeed() on every activation; the initial 1 only holds before
	/// the first Activate.
	/// </summary>
	internal float 		speed = 1;
	/// <summary>
	/// 0 marks a regular bunny; IsBunnySpecial sets 1 for a special one, and hats, payloads, throws
	/// and decorations are rolled only when this is 0.
	/// </summary>
	internal int 		specie;
	internal int 		comboHit = 0;
	/// <summary>
	/// Set by IsBunnySpecial to 4 for a special bunny and 1 for a regular one.
	/// </summary>
	internal int		lifePoints = 0;

	// Inputs
	public tk2dUIItem 	hitZone;
    public Texture textureIdle;
    public Texture textureIdleNoArms;
	
	
	public PayloadDefinition bonusDrop;
	
	// Ingame features
	internal bool			inAvehicule = false;
	
	
	// ================================================================================ //
	// Unity execution ================================================================ //
	// ================================================================================ //
	
	void Awake() {}
	void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable, so disabling and re-enabling the object never
		// leaves OnHit subscribed twice.
		if ( hitZone!=null) 		 hitZone.OnDown += OnHit;
	}
	void OnDisable()
	{
		if ( hitZone!=null) 		 hitZone.OnDown -= OnHit;
	}

	void OnHit()
	{
		// Both state sets register Hit, so a tap can reach it whichever set is active, unless the
		// bunny is already in Hit and that state disallows re-entry.
		ChangeState(AIStatesTypes.Hit);
	}

	// ================================================================================ //
	// Entity lifetime management ===================================================== //
	// ================================================================================ //	

	protected override void Activate()
	{
		// The base call sets currentState to null before the state table is cleared and rebuilt
		// further down.
		base.Activate();
		inAvehicule = false;
		willJump = false;
		hasPayload = false;
		willThrow = false;
		hasAHat = false;
		
		payload = null;
		hat = null;
		
		comboHit = 0;
		
		startPos = this.transform.localPosition;
		
		// Taken from the level, but turned off again below when the bunny is going to jump.
		hasLifesaver = LevelTemplates.GetCurrentLevel().useLifeSaver;
		
		// Score system
		WaveManager.GetWaveScore().entitiesSpawned ++;

		
		///// Setup																												
			///// Get from WaveManager Data
			Wave wave = WaveManager.currentWave;
			
			// Jump
			if( wave.chancesToJump > 0	&& UnityEngine.Random.Range(0,100) <= wave.chancesToJump)
				willJump = true;
				
			SetWillJump(willJump);
				
			///// Is he Bunny special?
			IsBunnySpecial();
			
			///// Get Hat -- ONLY REGULAR BUNNIES GET HATS
			if(specie == 0 && wave.chancesToHat > 0 && wave.allowedHats.Count > 0 && UnityEngine.Random.Range(0,100) <= wave.chancesToHat )
			{
				// Reaching this line with chancesToHat at 30 means the integer roll in 0..99 came
				// out at most 30, which is 31 of 100 outcomes. The jump, payload, throw and
				// decoration rolls use the same <= test.
				hasAHat = true;
				
				// Pick a random hat
				string key = MyTools.getRandomKey(wave.allowedHats); 
				hat = PayloadTemplates.Instance.Get(key);
				if(hat == null) Debug.Log("HAT NOT FOUND FOR RANDOM KEY" + key);
				
				// Set hat
				Sprite_Hat.SetSprite(hat.texture.name);
				
				// Score
				MyTools.IncrementCount(WaveManager.GetWaveScore().payloadSpawned, hat.name);
			}
			// Hides any hat left over from an earlier activation when this roll fails.
			Hat.SetActive(hasAHat);
			///// Get Payload									
			if(specie == 0 && wave.chancesToPayload > 0 && wave.allowedPayloads.Count > 0 && UnityEngine.Random.Range(0,100) <= wave.chancesToPayload )
			{
				hasPayload = true;
				
				// Pick a random payload
				string key = MyTools.getRandomKey(wave.allowedPayloads); 
				payload = PayloadTemplates.Instance.Get(key);
				if(payload == null) Debug.Log("PAYLOAD NOT FOUND FOR RANDOM KEY" + key);
				
				// Select animation between standar or animated payload
				if(payload.isAnimated)
				{
					
					// Activate State
					spritePayloadAnimated.gameObject.SetActive(true);
					// Only one of the two payload renderers is active at a time; Throw and
					// DropPayload name the spawned copy after spritePayload's current sprite, not
					// the animated one.
					spritePayload.gameObject.SetActive(false);
					
					// Animate
					string animationName = HelperAnimate.GetAnimationName(payload.anim);
					spritePayloadAnimated.Play(animationName);
				}
				else
				{
					spritePayloadAnimated.gameObject.SetActive(false);
					spritePayload.gameObject.SetActive(true);
					
					// Set payload
					spritePayload.SetSprite(payload.texture.name);
				}
				
				// Score
				MyTools.IncrementCount(WaveManager.GetWaveScore().payloadSpawned, payload.name);
				
				// Add payload rotation
				Vector3 rotation = Hook_Payload.transform.eulerAngles;
				// Adds the definition's start angle to the hook's world z angle; with the hook at
				// 10 and startZrotation at 15, the payload ends up at 25 degrees.
				rotation.z += payload.startZrotation;
				Payload.transform.eulerAngles = rotation;
	
				// Fix payload pos 			-- only bodypart related to the hand root
				Payload.transform.localPosition = new Vector3 (0,0,0);
				
				// Fix payload hook 		-- sprite related with arm position
				Hook_Payload.transform.localPosition = new Vector3 (0, -47, -8);
			}
			
			// Activate payload element
			Payload.SetActive(hasPayload);
	
			///// Get Throw
			if (hasPayload && payload.canBeThrown && specie == 0 && wave.chancesToThrow > 0 && UnityEngine.Random.Range(0,100) <= wave.chancesToThrow)
			{
				// Needs a carried payload flagged canBeThrown on a regular bunny; PrepareThrow
				// consumes this flag.
				willThrow = true;
			}
			
			///// Set initial sprites ( Hands + Arms ) - depending of payload or hat
			if(hasPayload)	SetHandsFull();
			else 			SetHandsEmpty();
	
			///// Set lifesaver
			if(willJump)	hasLifesaver = false;
			// A bunny that will jump never shows a lifesaver, whatever the level setting says.
			LifeSaver.SetActive(hasLifesaver);
	
		///// Get Speed
		speed = WaveManager.GetSpeed();
		
		// Decorations
		bool active = false;
		// A decoration key is used directly as a sprite name on the back decoration layer.
		if(specie == 0 && wave.chancesToDecorate > 0 && wave.allowedDecorations.Count > 0 && UnityEngine.Random.Range(0,100) <= wave.chancesToDecorate )
		{
			active = true;
			string textureName_deco = MyTools.getRandomKey(wave.allowedDecorations); 
			
			sprite_DecorationBack.SetSprite(textureName_deco);
		}
		// Turned off whenever the roll fails, so a decoration from a previous life does not carry
		// over.
		sprite_DecorationBack.gameObject.SetActive(active);
		
		
		// Reset to Initial State
		ClearStates();
		
		// The gravity set adds LookUp, Jump, Hide, Peek and Physic; the other set adds Floating
		// and a gravity-free Hit. Both add AntiGravity.
		if(LevelTemplates.GetCurrentLevel().useGravity)
			SetStateGravity();
		else
			SetStateNoGravity();
		
		// Every bunny starts kinematic with its transform tweens killed, whichever state set was
		// registered.
		SetGravity(false);
		
	}
	
	// Hands Management
	internal void SetHandsFull()
	{
		// Regular bunnies switch to the armless idle texture plus the animated idle, so the
		// separate Hands object draws the arms holding the payload. Special bunnies use the
		// level's special texture and hide the animator.
		Hands.SetActive(true);
		
		// Set body
		if(specie == 0)
		{
			bodyTexture = textureIdleNoArms.name;
			animatedSprite.gameObject.SetActive(true);
			
			// Animate
			animatedSprite.Play("BunnyIddle");
		}
		else
		{
			bodyTexture = LevelTemplates.GetCurrentLevel().specialBunny.name;
			animatedSprite.gameObject.SetActive(false);
		}
		Sprite_Bunny.gameObject.SetActive(true);
		Sprite_Bunny.SetSprite(bodyTexture);
	}
	
	/// <summary>
	/// With hit true, the static body is hidden and the hit animation plays instead; the lifesaver
	/// is also dropped if the bunny still has one.
	/// </summary>
	internal void SetHandsEmpty(bool hit = false)
	{
		Hands.SetActive(false);
		
		// Set body
		if(hit)
		{
			Sprite_Bunny.gameObject.SetActive(false);
			animatedSprite.Play("BunnyHit");
			animatedSprite.gameObject.SetActive(true);
			
			// Lifesaver
			if(hasLifesaver)
				DropLifeSaver();
                                      
		}
		else
		{
			if(specie == 0)
			{
				bodyTexture = textureIdle.name;
				
				// Animate
				animatedSprite.Play("BunnyIddle");
				
				animatedSprite.gameObject.SetActive(true);
			}
			else
			{
				bodyTexture = LevelTemplates.GetCurrentLevel().specialBunny.name;
				animatedSprite.gameObject.SetActive(false);                                         
			}
			
			Sprite_Bunny.gameObject.SetActive(true);
			Sprite_Bunny.SetSprite(bodyTexture);
		}
	}
	
	void IsBunnySpecial()
	{
		specie = 0;
		// The chance of a special bunny is 0.05 plus 0.02 per level. At level 3 that is 0.11, so
		// about 11 percent; from level 48 the threshold passes 1 and every bunny is special.
		float levelChance = WaveManager.currentLevelNumber * 0.02f;
		
		// Step 1 - Special bunny chances
		if(UnityEngine.Random.value < (0.05f + levelChance) )
		{
			lifePoints = 4;
			specie = 1;
			willThrow = false;
		
			// A Unity object tested as a bool is true only when it is assigned and not destroyed.
			if(LevelTemplates.GetCurrentLevel().specialBunnyFront)
			{
				sprite_DecorationFront.gameObject.SetActive(true);
				sprite_DecorationFront.SetSprite(LevelTemplates.GetCurrentLevel().specialBunnyFront.name);
			}
			else
			{
				sprite_DecorationFront.gameObject.SetActive(false);
			}
		} 
		
		// Step 2 - General bunny
		if(specie == 0)
		{
			// The front layer is turned off for regular bunnies so a special bunny's decoration
			// does not stay on the reused object.
			lifePoints = 1;
			
			// Disable special decoration layer
			sprite_DecorationFront.gameObject.SetActive(false);
		}
	}
	
	// ================================================================================ //
	// Setup Methods ================================================================== //
	// ================================================================================ //	
	
	internal void SetGravity(bool useGravity)
	{	
		// Reset all gravity tweens
		Go.killAllTweensWithTarget(transform);
		
		// Set gravity
		rigidbody.isKinematic = ! useGravity;
		rigidbody.useGravity  = useGravity;
	}
	
	void SetStateNoGravity()
	{
		// LookUp and Jump are not in this set, so DecideAction's requests have no effect on levels
		// without gravity.
		AddState(AIStatesTypes.Hit,  		new AIState_Hit_NoGravity(this));
		AddState(AIStatesTypes.Floating, 	new AIState_Floating(this));
		AddState(AIStatesTypes.AntiGravity, new AIState_AntiGravity(this));
	}
	
	void SetStateGravity()
	{
		AddState(AIStatesTypes.LookUp,		new AIState_LookUp(this));
		AddState(AIStatesTypes.Jump,		new AIState_Jump(this));
		AddState(AIStatesTypes.Hide,		new AIState_Hide(this));
		AddState(AIStatesTypes.Peek,		new AIState_Peek(this));
		AddState(AIStatesTypes.Hit,  		new AIState_Hit_Gravity(this));
		AddState(AIStatesTypes.Physic,		new AIState_Physic(this));
		AddState(AIStatesTypes.AntiGravity, new AIState_AntiGravity(this));
	}
	
	/// <summary>
	/// Scales rarity by the fraction of targetLevel reached and rolls a float in 0..100 against it.
	/// At level 6 with target 3 and rarity 25 the value is 50, clamped to 25, giving a 25 percent
	/// chance. Any value below 1 returns false without rolling.
	/// </summary>
	bool GetPossibility(float targetLevel, float rarity, float maxChance)
	{
		float levelState = WaveManager.currentLevelNumber / targetLevel;
		float levelRarity = levelState * rarity;
		
		if(levelRarity < 1)
			return false;
		
		// Clamp Chance to rarity
		if(levelRarity > maxChance)
			levelRarity = maxChance;
		
		float roll = UnityEngine.Random.Range(0,100f);
		if (roll < levelRarity)
		{
			return true;
		}
		return false;
	}
	
	internal void SetWillJump(bool jump)
	{
		willJump = jump;
	}
	
	// ================================================================================ //
	// Functionality methods ========================================================== //
	// ================================================================================ //	
	
	internal override void DecideAction()
	{
		// The jump decision was fixed at activation, so every call on the same life picks the same
		// branch.
		if(willJump)
		{
			ChangeState(AIStatesTypes.Jump);
		}
		else
		{
			ChangeState(AIStatesTypes.LookUp);
		}
	}
	
	internal override bool Deactivate()
	{
		// When deactivation is refused, nothing is reset and the enemy counter is left unchanged.
		if (!CanDeactivate()) return false;
		
		comboHit = 0;
		// The enemy counter drops once per accepted deactivation, and the spawn hook is marked
		// free for another spawn.
		Spawner.EnemyCounterRemove();
		
		if(spawnHook != null)
			spawnHook.isUsed = false;
		
		return base.Deactivate();
	}
	
	internal void PrepareThrow()
	{
		// Both flags are cleared at the start of the wind-up, so the throw is not rolled or
		// triggered a second time while the tween runs.
		willThrow = false;
		hasPayload = false;
		ThrowHands();
		
			
		GoTweenConfig config = new GoTweenConfig()
			.localPosition(new Vector3(0,-10,-15) )
				.setEaseType(GoEaseType.QuadIn);
		config.onComplete( OnPreThrowComplete );  
		
		// Moves the hook to its wind-up pose over 0.18 seconds; the completion callback performs
		// the actual throw.
		Go.to(this.Hook_Payload.transform, 0.18f, config);
	}
	
	void OnPreThrowComplete(AbstractGoTween tween)
	{
		// TWEEN: Cancel on bunny deactivation
		if(deactivating || isPreDeactivating)
			return;
		
		Throw();
	}
	
	internal void ThrowHands()
	{
		Left_Hand.Play("Arm_Throw");
		Right_Hand.Play("Arm_Throw");
	}
	
	void Throw()
	{
		
		GameObject objectParent = GameStatic.GetSceneRoot();
		
		if(payload == null) Debug.Log("PAYLOAD NOT SET!! Object: " + gameObject.name);
		
		// The thrown copy is parented to the scene root at the hook's world position, facing by
		// localScale.x and tilted by the hook's z angle.
		Transform thisPayload = Spawner.SpawnPayload(objectParent, this.Hook_Payload.transform.position, payload.name,
		                                             transform.localScale.x, this.Hook_Payload.transform.eulerAngles.z, spritePayload.GetCurrentSpriteDef().name);
		PayLoad thisPayLoadScript= thisPayload.gameObject.GetComponent<PayLoad>();
		thisPayLoadScript.Throw();
		
		// Disable payload on this entity
		hasPayload = false;
		Payload.SetActive(false);
		
		// Set arm to empty
		SetHandsEmpty();

	}
	
	internal void DropHat()
	{
		GameObject objectParent = GameStatic.GetSceneRoot();
		// The spawned hat copies the sprite currently on the head, not the definition's texture.
		string		hatName = Sprite_Hat.GetCurrentSpriteDef().name;
		
		Transform thisPayload = Spawner.SpawnPayload(objectParent, 
			Hook_Hat.transform.position, 
			hat.name,
			transform.localScale.x, 
			Random.Range(-30f,30f),
			hatName);
		PayLoad thisPayLoadScript= thisPayload.gameObject.GetComponent<PayLoad>();
		
		thisPayLoadScript.Drop(true);
		
		// Remove hat
		hasAHat = false;
		Hat.SetActive(false);
		
		// Set arm to empty
		SetHandsEmpty(true);
	}
	
	internal void DropPayload(bool allowThrow = true)
    {
		
		GameObject objectParent = GameStatic.GetSceneRoot();
		
		Transform thisPayload = Spawner.SpawnPayload(objectParent, this.Hook_Payload.transform.position, payload.name,
		            transform.localScale.x,  this.Hook_Payload.transform.eulerAngles.z, spritePayload.GetCurrentSpriteDef().name );
		PayLoad thisPayLoadScript= thisPayload.gameObject.GetComponent<PayLoad>();
		
		// allowThrow is passed straight to the spawned payload's Drop.
		thisPayLoadScript.Drop(allowThrow);
		
		// Disable payload on this entity
		hasPayload = false;
		Payload.SetActive(false);
		
		// Set arm to empty
		SetHandsEmpty(true);
    }
	
	internal void DropLifeSaver()
	{
		// The flag is cleared before spawning, so repeated calls, including the one from
		// SetHandsEmpty(true), spawn at most one lifesaver per life.
		if(hasLifesaver == false)
			return;
		
		hasLifesaver = false;
		GameObject objectParent = GameStatic.GetSceneRoot();
		
		// The lifesaver spawns at the payload hook and is given an empty sprite name.
		Transform thisPayload = Spawner.SpawnPayload(objectParent, this.Hook_Payload.transform.position, lifeSaverDefenition.name,
		            transform.localScale.x, this.Hook_Payload.transform.eulerAngles.z, string.Empty);
		PayLoad thisPayLoadScript= thisPayload.gameObject.GetComponent<PayLoad>();
		
		thisPayLoadScript.Drop(true);
		LifeSaver.SetActive(false);
		
	}
	
	internal override void Remove(int score)
	{
		// The kill is counted before base.Remove scores, plays sound and effect, and deactivates.
		WaveManager.GetWaveScore().entitiesKilled ++;
		
		// Special bunny extra drop
		if(specie != 0)
		{
			// The integer Range excludes its upper bound, so a special bunny scatters 3 to 7 bonus
			// drops.
			Spawner.SpawnPayloads(gameObject, GetScale(), bonusDrop, UnityEngine.Random.Range(3,8) );
		}
		
		// Perform removal
		base.Remove(score);
	}
	
	protected override void PlayFxRemove()
	{
		// Regular bunnies use the configurable fx_removed; special ones always use the magic smoke
		// puff.
		if(specie == 0)
			Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, fx_removed,
                      gameObject.transform.localScale.x, 400f);
		else
			Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, FxNames.SmokePuffMagic,
                      gameObject.transform.localScale.x, 400f);
	}
	
	[Obsolete]
	void SetBunnyColorSpecies()
	{
		// Random roll and skewed chances
		specie = 0;
		// The roll is 0 to 5; 0 keeps a regular bunny, and each other value becomes a special
		// species only if its GetPossibility check also passes.
		int specieRoll = UnityEngine.Random.Range(0, 6);
		switch (specieRoll)
		{
		case 1:
			if(GetPossibility(3f, 25f, 25f))
				specie = 1;
			break;
		case 2:
			if (GetPossibility(5f, 20f, 20f))
				specie = 2;
			break;
		case 3:
			if (GetPossibility(10f, 15f, 15f))
				specie = 3;
			break;
		case 4:
			if (GetPossibility(15f, 10f, 10f))
				specie = 4;
			break;
		case 5:
			if (GetPossibility(20f, 5f, 5f))
				specie = 5;
			break;
		default:
			specie = 0;
			break;
		}
		
		// Return selected color
		Color color;
		switch (specie)
		{
		case 1:
			color = Color.yellow;
			break;
		case 2:
			color = Color.blue;
			break;
		case 3:
			color = Color.red;
			break;
		case 4:
			color = Color.green;
			break;
		case 5:
			color = Color.magenta;
			break;
		default:
			color = Color.white;
			break;
		}
		
		// Paint sprites
		Sprite_Bunny.color = color;
		Left_Hand.Sprite.color = color;
		Right_Hand.Sprite.color = color;
	}
}
