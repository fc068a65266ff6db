/*
 * Holds the tk2d UI item that GameLoop_Levels uses as the click zone of its bonk board.
 */
using UnityEngine;

public class BonkPanel : MonoBehaviour
{
	public tk2dUIItem skip;
}
