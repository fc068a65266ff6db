/*
 * Tweens the local rotation to the start rotation plus the offsets. With bounce on, each
 * completion flips bouncing in the base handler, and the next tween goes back to the start
 * rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animator_Rotate : Animator_Simple {

	public								Animator_Rotate () {}


	internal override void Animate () {

		Rotate();
		
	}

	private void Rotate(){
		GoTweenConfig		param;

		if(bounce && bouncing)
			param		= new GoTweenConfig().localRotation( new Vector3(startRot.x, startRot.y, startRot.z));

		else
			param		= new GoTweenConfig().localRotation( new Vector3(startRot.x + this.offsetX, startRot.y + this.offsetY, startRot.z + this.offsetZ));
	
		param.easeType	= easeType;
		param.delay		= delay;

		// Only bounce hooks completion here, so setting loop alone never restarts a rotation.
		if(bounce)
			param.onCompleteHandler += OnAnimationComplete;

		Go.to(transform, duration, param);
		
	}

	protected IEnumerator WaitAndAnimate(float delay){
		yield return new WaitForSeconds(delay);
		Rotate();
	}
	
}
