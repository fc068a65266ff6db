// Stand-in for FingerGestures (a finger-gesture library for Unity): the finger events FingerSwipe listens to,
// raised by the player when a person's tap touches the screen.
using System;
using UnityEngine;

public static class FingerGestures
{
	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<int, Vector2> OnFingerMoveBegin;
	public static event Action<int, Vector2> OnFingerMove;
	public static event Action<int, Vector2> OnFingerMoveEnd;
	public static event Action<int, Vector2, float> OnFingerUp;

	static FingerGestures()
	{
		Engine.OnReset += () =>
		{
			OnFingerDown = null;
			OnFingerMoveBegin = null;
			OnFingerMove = null;
			OnFingerMoveEnd = null;
			OnFingerUp = null;
		};
	}

	// One touch of finger 0 at a screen position: it goes down, moves onto the point (a move that begins and ends
	// there) and lifts in the same instant, so it was held 0 seconds. As in Unity, a handler's exception is logged.
	public static void Tap(Vector2 screenPos)
	{
		try
		{
			Raise(OnFingerDown, screenPos);
			Raise(OnFingerMoveBegin, screenPos);
			Raise(OnFingerMove, screenPos);
			Raise(OnFingerMoveEnd, screenPos);
			if (OnFingerUp != null)
			{
				OnFingerUp(0, screenPos, 0f);
			}
		}
		catch (Exception e)
		{
			Engine.LogException(e);
		}
	}

	private static void Raise(Action<int, Vector2> handlers, Vector2 screenPos)
	{
		if (handlers != null)
		{
			handlers(0, screenPos);
		}
	}
}
