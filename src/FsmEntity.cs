using UnityEngine;
using System.Collections.Generic;

using BunnyBonker;
using GarsaLio;

public class FsmEntity : SpawnableEntity {
	
	// State machine
	private Dictionary<BunnyBonker.AIStatesTypes, BunnyBonker.AIState> states = new Dictionary<BunnyBonker.AIStatesTypes, BunnyBonker.AIState>();
	private BunnyBonker.AIState currentState= null;
	
	
	// ------------------------------------------------------------------ //
	// Effects and Sounds
	
	public BunnyBonker.FxNames 		fx_removed = BunnyBonker.FxNames.SmokePuff;
	public BunnyBonker.SoundNames 	soundRemove= BunnyBonker.SoundNames.Blop;

	
	// -------------------------------------------------------------------------------- //
	// State Management logic
	
	internal void AddState(AIStatesTypes stateId, AIState state)
	{
		states.Add(stateId, state);
	}
	
	internal void ClearStates()
	{
		states.Clear();
	}
	
	protected override void Activate()
	{
		currentState = null;
	}
	
	internal virtual void DecideAction()
	{
		// This method is overriden by the Bunny class
		// This is the internal A.I. that decides the bunny actions
	}
	
	
	// -------------------------------------------------------------------------------- //
	// State logic
	
	internal AIState GetCurrentState()
	{
		return currentState;
	}
	
	internal void ChangeToNextState()
	{
		if(currentState != null)
		{
			// Each state names its successor, so transitions chain without the entity knowing the
			// order.
			ChangeState(currentState.GetNextState());
		}
	}
	
	internal void ChangeState(AIStatesTypes newState)
	{
		// Special non state
		if(newState == AIStatesTypes.Deactivate)
		{
			// Soft Deactivate
			if(currentState != null)
				currentState.OnExit();
			
			// Hard deactivate 
			Deactivate();
			// Cleared even when Deactivate is refused, leaving the entity without a running state.
			currentState = null;
			return;
		}
		
		// Unknown states are silently ignored, which is how one gravity mode skips states
		// registered only by the other.
		if(states.ContainsKey(newState) == false)
			return;
		
		// Status state is equal, and hasn't reentry active? ignore request
		// Note: AIState reentry allows values refreshment
		if(currentState != null)
		{
			// Re-entering the same state is dropped unless that state opts in, so repeated
			// requests do not restart it.
			if (currentState.id == newState && states[currentState.id].allowReEntry == false)
				return;
			
			currentState.OnExit();
		}
		
		currentState = states[newState];
		currentState.OnEnter();
	}
	
	
	protected override void OnUpdate()
	{
		if(currentState != null)
			currentState.Update();
	}
	
	
	// -------------------------------------------------------------------------------- //
	// General functionality


	internal virtual void Remove(int score)
	{
		// Give player some points
		GiveScore(score);
		PlaySoundRemove();
		PlayFxRemove();
		
		Deactivate();
	}
	
	internal void GiveScore(int score, float moveToY = 60f)
	{
		// Internal counter
		UpdateScore(score);
		
		// Optional Visual
		if(score > 50)
		{
			Spawner.SpawnBonusScore(GameStatic.GetSceneRoot(), gameObject.transform.position, score, 1f, 0f, moveToY);
		}
		else
		{
			Spawner.SpawnBonusScore(GameStatic.GetSceneRoot(), gameObject.transform.position, score, 0.5f, 0f, moveToY);
		}
	}
	
	protected void PlaySoundRemove()
	{
		HelperSound.PlaySound(this.soundRemove);
	}
	
	internal void PlayFxComboHit()
	{		
		Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, FxNames.ZapHit,
                      gameObject.transform.localScale.x, 400f);
	}
	
	protected virtual void PlayFxRemove()
	{		
		Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, fx_removed,
                      gameObject.transform.localScale.x, 400f);
	}
	
	internal override void Pop()
	{
		// TWeen: Since it can be animated by a tween.. refuse multiple calls
		if(isPreDeactivating)
			return;
		
		isPreDeactivating = true;
		
		// Pop Bubble
		Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, fx_removed, -1, 400f);
		
		// Remove entity
		Deactivate();
	}
	
	internal override bool Deactivate()
	{
		// A refused request skips OnExit, so the current state is not exited twice.
		if (!CanDeactivate())
			return false;
		
		if(currentState != null)
			currentState.OnExit();
		
		return base.Deactivate();
	}
}
