/*
 * Slides the object left from its start by elapsed time times speedScale, and jumps back each time
 * the offset reaches warpDistance.
 */
using UnityEngine;

public class BarbersPoleRotator : MonoBehaviour {
	private Transform thisTransform;
	private Vector3 position = Vector3.zero;
	public float warpDistance = 1f;
	public float speedScale = 1f;
	
	void Start() {
		thisTransform = transform;
		position = thisTransform.position;
	}

	void Update() {
		float x = Time.time * speedScale;
		// At time 2.5, with speed 1 and warpDistance 1, the offset is 0.5.
		Vector3 pos = position - new Vector3(x % warpDistance, 0f, 0f);
		thisTransform.position = pos;
	}
}
