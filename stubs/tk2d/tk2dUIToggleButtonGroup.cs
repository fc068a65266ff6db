// Stand-in for tk2dUIToggleButtonGroup (2D Toolkit): a radio group remembering which button is selected.
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	// Zero-based index of the selected button.
	public int selectedIndex;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set { selectedIndex = value; }
	}
}
