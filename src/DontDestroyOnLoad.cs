/*
 * Keeps this game object alive across scene loads, set during Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour

{
    void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
