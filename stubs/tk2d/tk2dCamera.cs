// Stand-in for tk2dCamera (2D Toolkit): the 2D camera, here only its visible area.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	// Visible area as the game reads it (xMin, xMax, yMin at the top, yMax at the bottom); the player sets it.
	public Rect screenExtents;

	public Rect ScreenExtents
	{
		get { return screenExtents; }
	}
}
