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
	
	/// <summary>
	/// Copies all three axes of trackMe. With useRigidBody the object moves through its Rigidbody.
	/// </summary>
	void UpdatePosition()
	{
		Vector3 position = transform.position;
		
		position.x = trackMe.transform.position.x;
		position.y = trackMe.transform.position.y;
		position.z = trackMe.transform.position.z;
		
		if(useRigidBody)
			rigidbody.MovePosition(position);
		else
			transform.position = position;		
	}
}
