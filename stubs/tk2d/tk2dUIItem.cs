// Stand-in for tk2dUIItem (2D Toolkit): a touchable UI zone raising press events.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;

	// One tap on the item, as the player or a test gives it. Only while the object is active in the hierarchy
	// and the item enabled; raises OnDown, OnUp, OnClick, then OnRelease (the order a finger down and up gives)
	// and returns true. Otherwise nothing happens and it returns false.
	public bool Press()
	{
		if (!gameObject.activeInHierarchy || !enabled)
		{
			return false;
		}
		Raise(OnDown);
		Raise(OnUp);
		Raise(OnClick);
		Raise(OnRelease);
		return true;
	}

	// As in Unity, a handler's exception is logged and the tap goes on.
	private static void Raise(Action handlers)
	{
		if (handlers == null)
		{
			return;
		}
		try
		{
			handlers();
		}
		catch (Exception e)
		{
			Engine.LogException(e);
		}
	}
}
