// Stand-in for tk2dUIBaseItemControl (2D Toolkit): base of behaviours that react to a tk2dUIItem.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	// The item whose events this control listens to.
	public tk2dUIItem uiItem;
}
