/*
 * Selects the first toggle of this object's button group on start.
 */
using UnityEngine;

public class SetRadioGroup_Difficulty : MonoBehaviour 
{
	void Start () 
	{
		tk2dUIToggleButtonGroup buttonGroup = gameObject.GetComponent<tk2dUIToggleButtonGroup>();
		
		int diff = 1;
		buttonGroup.SelectedIndex = diff -1;
		
	}
}
