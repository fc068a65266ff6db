/*
 * Moves the object without end between random targets around its start position. Each tween's
 * completion picks a new offset and starts another tween, and the duration grows with the distance
 * to travel times a random speed factor.
 */
using UnityEngine;

public class Animator_Wobble : AnimatorTransform {

	
	public float					minX;
	public float					maxX;
	public float					minY; 
	public float					maxY;
	
	public float					speedMin			= 0.8f;
	public float					speedMax			= 1.2f;
	
	public float					minDistanceX;
	public float					minDistanceY;

	public bool						onlyPositive;

	
	private Vector3					target;
	private float					randomX;
	private float					randomY;
	private float					distance;

		
	public							Animator_Wobble () {}


	internal override void Animate () {

		Wobble();
		
	}

	private void Wobble(){

		UpdateRandomOffset();

		target.Set(startPos.x + randomX, startPos.y + randomY, startPos.z);
		distance					= Vector3.Distance(target, transform.localPosition);

		float speed					= UnityEngine.Random.Range(speedMin, speedMax);

		// Duration is distance/20*speed, so 100 units at speed 1.2 takes 6 seconds. A larger speed
		// value makes the move slower.
		float t						= distance / 20 * speed;
		
		GoTweenConfig param			= new GoTweenConfig().localPosition(target);
		param.easeType				= GoEaseType.QuadInOut;
		param.onCompleteHandler 	+= OnAnimationComplete;

		Go.to(transform, t, param);

	}

	private void UpdateRandomOffset(){

		if(onlyPositive){
			randomX = UnityEngine.Random.Range(minX, maxX * 2);
			randomY = UnityEngine.Random.Range(minY, maxY * 2);
		}else{
			// Shifting by max centres the range: minX 0 and maxX 10 give randomX from -10 to 10.
			randomX = UnityEngine.Random.Range(minX, maxX * 2) - maxX;
			randomY = UnityEngine.Random.Range(minY, maxY * 2) - maxY;
		}


		// Compares the absolute offset with the absolute current position. If they are closer than
		// the minimum, the offset is pushed by that minimum in a random direction.
		float distanceX				= Mathf.Abs((   Mathf.Abs(randomX) - Mathf.Abs(gameObject.transform.localPosition.x) ));
		float distanceY				= Mathf.Abs((   Mathf.Abs(randomY) - Mathf.Abs(gameObject.transform.localPosition.y) ));

		if(distanceX < minDistanceX){
			if(UnityEngine.Random.value > 0.5F)
				randomX				+= minDistanceX;
			else
				randomX				-= minDistanceX;
		}

		if(distanceY < minDistanceY){
			if(UnityEngine.Random.value > 0.5F)
				randomY				+= minDistanceY;
			else
				randomY				-= minDistanceY;
		}

	}
	
	/// <summary>
	/// Each completion starts the next wobble, so once Animate is called the motion never stops by
	/// itself.
	/// </summary>
	private void OnAnimationComplete(AbstractGoTween tween) {
		Wobble ();
	}

}
