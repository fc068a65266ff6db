/*
 * Defines the game's achievements as static instances, each pairing an enum key, display texts,
 * the stat that counts toward it, the score that unlocks it and a Google code. Values yields the
 * instances in a fixed order. The static constructor copies them into a dictionary keyed by enum,
 * so GetFromEnum finds one by key. The getters only hand back fields that are set once at
 * construction.
 */
using System.Collections.Generic;

namespace BunnyBonker{
/// <summary>
/// A fixed set of achievements with a lookup by enum, like Level and StatType. Each one is counted on
/// a StatType and unlocks once that stat reaches its score; it must also be in Values.
/// </summary>
public class Achievement{

	/// <summary>
	/// Static field initializers run in text order before the static constructor body, so every
	/// instance exists by the time the static constructor walks Values.
	/// </summary>
	public static readonly Achievement SafariHunter = new Achievement(AchievementEnum.SafariHunter, "SafariHunter", "Safari Hunter",
	                                                                  "Reach level 10 in the savannah", "Savannah cleared", StatType.SavannahBestLevel, 10, "YOUR_GOOGLE_PLAY_ACH_01");
	public static readonly Achievement PirateKing = new Achievement(AchievementEnum.PirateKing, "PirateKing", "Pirate King",
	                                                                "Reach level 10 at sea", "The sea is yours", StatType.AtSeaBestLevel, 10, "YOUR_GOOGLE_PLAY_ACH_02");
	public static readonly Achievement SpaceMan = new Achievement(AchievementEnum.SpaceMan, "SpaceMan", "Space Man",
	                                                              "Reach level 10 in space", "Space conquered", StatType.InSpaceBestLevel, 10, "YOUR_GOOGLE_PLAY_ACH_03");
	public static readonly Achievement PieOverload = new Achievement(AchievementEnum.PieOverload, "PieOverload", "Pie Overload",
	                                                                 "Catch 100 pies", "Too much pie", StatType.Pie, 100, "YOUR_GOOGLE_PLAY_ACH_04");
	public static readonly Achievement DiamondFever = new Achievement(AchievementEnum.DiamondFever, "DiamondFever", "Diamond Fever",
	                                                                  "Collect 50 diamonds", "Shine bright", StatType.Diamond, 50, "YOUR_GOOGLE_PLAY_ACH_05");
	public static readonly Achievement SushiSlicer = new Achievement(AchievementEnum.SushiSlicer, "SushiSlicer", "Sushi Slicer",
	                                                                 "Slice 50 sushis", "Master chef", StatType.Sushi, 50, "YOUR_GOOGLE_PLAY_ACH_06");
	public static readonly Achievement HatLover = new Achievement(AchievementEnum.HatLover, "HatLover", "Hat Lover",
	                                                              "Knock off 50 top hats", "Hats off", StatType.TopHat, 50, "YOUR_GOOGLE_PLAY_ACH_07");
	public static readonly Achievement KrystalShock = new Achievement(AchievementEnum.KrystalShock, "KrystalShock", "Krystal Shock",
	                                                                  "Collect 50 krystals", "Shocking", StatType.Krystal, 50, "YOUR_GOOGLE_PLAY_ACH_08");

	private readonly AchievementEnum id;
	private readonly string UID;
	private readonly string name;
	private readonly string txtObjective;
	private readonly string txtUnlocked;
	private readonly StatType statType;
	private readonly int scoreToUnlock;
	private readonly string googleCode;

	private static readonly Dictionary<AchievementEnum, Achievement> BY_ENUM;

	/// <summary>
	/// Private, so the eight fields above are the only instances; every value is set here and never
	/// changes afterwards.
	/// </summary>
	private Achievement(AchievementEnum id, string UID, string name, string txtObjective, string txtUnlocked, StatType statType, int scoreToUnlock, string googleCode)
	{
		this.id = id;
		this.UID = UID;
		this.name = name;
		this.txtObjective = txtObjective;
		this.txtUnlocked = txtUnlocked;
		this.statType = statType;
		this.scoreToUnlock = scoreToUnlock;
		this.googleCode = googleCode;
	}

	/// <summary>
	/// Fills BY_ENUM from Values; a repeated enum would make Add throw and the type would then fail
	/// to initialise, so each enum must appear once.
	/// </summary>
	static Achievement(){

		BY_ENUM = new Dictionary<AchievementEnum, Achievement>();

		foreach(Achievement a in Achievement.Values)
		{
			BY_ENUM.Add(a.GetEnum(), a);
		}
	}

	/// <summary>
	/// An iterator: each enumeration yields the same eight instances again, in this order, which
	/// matches the order of AchievementEnum.
	/// </summary>
	public static IEnumerable<Achievement> Values
	{
		get
		{
			yield return SafariHunter;
			yield return PirateKing;
			yield return SpaceMan;
			yield return PieOverload;
			yield return DiamondFever;
			yield return SushiSlicer;
			yield return HatLover;
			yield return KrystalShock;
		}
	}

	internal AchievementEnum GetEnum()
	{
		return id;
	}

	internal string GetUID()
	{
		return UID;
	}

	internal string GetName()
	{
		return name;
	}

	internal string GetTxtObjective()
	{
		return txtObjective;
	}

	internal string GetTxtUnlocked()
	{
		return txtUnlocked;
	}

	internal StatType GetStatType()
	{
		return statType;
	}

	internal int GetScoreToUnlock()
	{
		return scoreToUnlock;
	}

	internal string GetGoogleCode()
	{
		return googleCode;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an enum value whose achievement Values does not yield, for
	/// example a new enum member not added there.
	/// </summary>
	internal static Achievement GetFromEnum(AchievementEnum achievementEnum)
	{
		return BY_ENUM[achievementEnum];
	}
}
}
