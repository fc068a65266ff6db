/*
 * Deactivates its own game object as soon as it wakes.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour {

	void Awake () {
		gameObject.SetActive(false);
	}
}
