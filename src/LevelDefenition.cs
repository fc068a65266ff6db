/*
 * Inspector-edited component describing one level's display, scoring, despawn bounds, physics and
 * music settings. On Awake it converts levelId into a Level value and registers itself with
 * LevelTemplates under that key. Lookups by that Level find it only after the object has awoken,
 * and a later object with the same Level replaces it.
 */
using System;
using UnityEngine;
using BunnyBonker;

public class LevelDefenition : MonoBehaviour
{
	public LevelEnum levelId;

	public string levelName = "Not Defined";

	public string displayName = "Not Defined";

	public int numberOfLevels = 10;

	public InfoBoxType infoBox = InfoBoxType.Objective;

	public StatEnum statType;

	public Texture scoreIcon;

	public Texture menuIcon;

	public ScorePanelStyle scorePanelStyle;

	public HudColors hudColor;

	public HudColors fontColor;

	public bool useBackground;

	public int objective;

	public int objectiveIncrements;

	public bool useCollision;

	public float despawnTop;

	public float despawnBottom;

	public float despawnLeft;

	public float desapwnRight;

	public bool useStrongPhysic;

	public bool useGravity = true;

	public Orientation powerUpOrientation = Orientation.Horizontal;

	public Direction powerUpDirection = Direction.Left2Right;

	public int powerUpSpawnLimit = 50;

	public Texture specialBunny;

	public Texture specialBunnyFront;

	public bool useLifeSaver;

	public float ground;

	public MusicNames[] musics;

	/// <summary>
	/// Excluded from serialization because it is derived from levelId in Awake.
	/// </summary>
	[NonSerialized]
	internal Level level;

	private void Awake()
	{
		this.level = Level.GetFromEnum(this.levelId);
		Debug.Log("LEVEL " + this.level.GetName());
		LevelTemplates.Instance.AddNewLevel(this);
	}
}
