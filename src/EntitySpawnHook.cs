/*
 * Holds three inspector-assigned game object references and an internal isUsed flag.
 */
using UnityEngine;

public class EntitySpawnHook : MonoBehaviour 
{
	public GameObject JumpMax;
	public GameObject JumpMin;
	public GameObject PeekTo;
	
	internal bool isUsed;
}
