/*
 * Draws a 256-pixel slider that sets the clipper's revealFraction between 0 and 1.
 */
using UnityEngine;

public class BarbersPoleGUI : MonoBehaviour {
	public BarbersPoleClipper clipper;
	
	void OnGUI () {
		clipper.revealFraction = GUILayout.HorizontalSlider(clipper.revealFraction, 0.0f, 1.0f, GUILayout.Width(256.0f));
	}
}
