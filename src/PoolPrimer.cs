using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class PoolPrimer : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{	
	}

}
