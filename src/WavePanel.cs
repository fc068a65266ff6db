/*
 * Holds the intro board's skip click zone and the two text meshes that GameLoop_Levels fills with
 * the level number and score objective.
 */
using UnityEngine;

public class WavePanel : MonoBehaviour
{
	public tk2dUIItem skip;
	public tk2dTextMesh textLevel;
	public tk2dTextMesh textObjective;
}
