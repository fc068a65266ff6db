// Stand-in for tk2dCamera (2D Toolkit): the 2D camera, here only its visible area.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	// Visible area as the game reads it: x 0..800, yMin 480 (top), yMax 0 (bottom). The player may set another.
	public Rect screenExtents = new Rect(0f, 480f, 800f, -480f);

	public Rect ScreenExtents
	{
		get { return screenExtents; }
	}
}
