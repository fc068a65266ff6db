/*
 * Records the object's local position and world Euler rotation when Init runs, so that Reset can
 * put the transform back there before offset tweens start again.
 */
using UnityEngine;

public class AnimatorTransform : Animator {
	
	protected Vector3				startPos;
	protected Vector3				startRot;

	public							AnimatorTransform () {}


	/// <summary>
	/// Base Init has to run first so initiated is set and Start will not capture the baseline a
	/// second time.
	/// </summary>
	protected override void Init () {

		base.Init ();

		startPos.x					= gameObject.transform.localPosition.x;
		startPos.y					= gameObject.transform.localPosition.y;
		startPos.z					= gameObject.transform.localPosition.z;
		
		startRot.x					= gameObject.transform.eulerAngles.x;
		startRot.y					= gameObject.transform.eulerAngles.y;
		startRot.z					= gameObject.transform.eulerAngles.z;
		
	}

	internal override void Reset () {
		base.Reset ();
		ResetPosition ();
	}


	protected void ResetPosition(){
		
		gameObject.transform.localPosition  = startPos;
		gameObject.transform.eulerAngles	= startRot;

	}

}
