/*
 * Copies the tracked object's world position onto this object each frame, in Update or
 * FixedUpdate, either directly or through the rigidbody.
 */
using UnityEngine;

public class ConstrainPosition : MonoBehaviour 
{
	public GameObject trackMe;
	
	public bool fixedUpdate;
	
	public bool useRigidBody;
	
	void Update () 
	{
		if(!fixedUpdate)
			UpdatePosition();
	}
	
	void FixedUpdate()
	{
		if(fixedUpdate)
			UpdatePosition();		
	}
	
	void UpdatePosition()
	{
		Vector3 position = trackMe.transform.position;
		
		if(useRigidBody)
			rigidbody.MovePosition(position);
		else
			transform.position = position;		
	}
}
