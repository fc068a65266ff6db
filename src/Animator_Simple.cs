/*
 * Holds the inspector settings for offset animators and decides what runs after each tween: bounce
 * toggles direction and plays again, otherwise loop snaps back and plays again.
 */
using UnityEngine;

public class Animator_Simple : AnimatorTransform {
	
	public float						offsetX;
	public float						offsetY;
	public float						offsetZ;
	public float						duration;
	public GoEaseType					easeType;
	public float						delay;
	public bool							bounce;
	public bool							loop;
	protected bool						bouncing;
	
	public								Animator_Simple () {}	
	
	internal override void Reset () {

		base.Reset ();
		
		bouncing						= false;
		
	}
	
	protected override void OnAnimationComplete(AbstractGoTween tween) {

		// Bounce takes priority when both bounce and loop are set.
		if(bounce){
			bouncing 				= !bouncing;
			Animate();
		}else if(loop){
			ResetPosition();
			Animate();
		}
	}
	
}
