/*
 * Defines a fixed set of statistic types, each tying a StatEnum value to a name, an identifier
 * string, two platform code strings and a cumulative flag. The types are indexed by StatEnum so
 * GetFromEnum can map an enum value back to its instance. The constructor is private, so the
 * static fields are the only instances. Values enumerates them, and the static constructor feeds
 * that sequence into the lookup, so a new entry must be declared as a field and also yielded from
 * Values before GetFromEnum can find it.
 */
using System.Collections.Generic;

namespace BunnyBonker{
public class StatType{
	
	/// <summary>
	/// Unlike the other entries, None passes different strings for name and UID, so GetName returns
	/// "NULL" while GetUID returns "null".
	/// </summary>
	public static readonly StatType None = new StatType(StatEnum.None, "NULL", "null" ,string.Empty, string.Empty);
	/// <summary>
	/// The four best-level entries are the only ones that pass false for the cumulative argument;
	/// every entry below relies on the default of true.
	/// </summary>
	public static readonly StatType SavannahBestLevel = new StatType(StatEnum.SavannahBestLevel, "SavannahBest", "SavannahBest",   "YOUR_GOOGLE_PLAY_ID_01", string.Empty, false);
	public static readonly StatType AtSeaBestLevel = new StatType(StatEnum.AtSeaBestLevel,             "AtSeaBest",    "AtSeaBest",     "YOUR_GOOGLE_PLAY_ID_02", string.Empty, false);
	public static readonly StatType InSpaceBestLevel = new StatType(StatEnum.InSpaceBestLevel,         "InSpaceBest",  "InSpaceBest",   "YOUR_GOOGLE_PLAY_ID_03", string.Empty, false);
	public static readonly StatType PieAttackBestLevel = new StatType(StatEnum.PieAttackBestLevel,     "PieAttackBest","PieAttackBest", "YOUR_GOOGLE_PLAY_ID_04", string.Empty, false);


	/// <summary>
	/// Arguments are in the order enum, name, UID, Google code, Apple code. From here on, name and
	/// UID are the same string in each entry, so their order only starts to matter if the two ever
	/// differ.
	/// </summary>
	public static readonly StatType BunniesBonked = new StatType(StatEnum.BunniesBonked,               "BunniesBonked", "BunniesBonked","YOUR_GOOGLE_PLAY_ID_05", string.Empty);
	public static readonly StatType Pie = new StatType(StatEnum.Pie,                                   "Pie",          "Pie",           "YOUR_GOOGLE_PLAY_ID_06", string.Empty);
	public static readonly StatType Diamond = new StatType(StatEnum.Diamond,                           "Diamond",      "Diamond",       "YOUR_GOOGLE_PLAY_ID_07", string.Empty);
	public static readonly StatType Sushi = new StatType(StatEnum.Sushi,                               "Sushi",        "Sushi",         "YOUR_GOOGLE_PLAY_ID_08", string.Empty);
	public static readonly StatType TopHat = new StatType(StatEnum.TopHat,                             "TopHat",       "TopHat",        "YOUR_GOOGLE_PLAY_ID_09", string.Empty);
	public static readonly StatType Krystal = new StatType(StatEnum.Krystal,                           "Krystal",      "Krystal",       "YOUR_GOOGLE_PLAY_ID_10", string.Empty);
	/// <summary>
	/// The field and its strings are Birdy, but the enum member is StatEnum.Bird, so
	/// GetFromEnum(StatEnum.Bird) returns this instance.
	/// </summary>
	public static readonly StatType Birdy = new StatType(StatEnum.Bird,                                "Birdy",        "Birdy",         "YOUR_GOOGLE_PLAY_ID_11", string.Empty);
	public static readonly StatType Bomb = new StatType(StatEnum.Bomb,                                 "Bomb",         "Bomb",          "YOUR_GOOGLE_PLAY_ID_12", string.Empty);
	public static readonly StatType Fish = new StatType(StatEnum.Fish,                                 "Fish",         "Fish",          "YOUR_GOOGLE_PLAY_ID_13", string.Empty);
	public static readonly StatType Beacon = new StatType(StatEnum.Beacon,                             "Beacon",       "Beacon",        "YOUR_GOOGLE_PLAY_ID_14", string.Empty);
	public static readonly StatType Pig = new StatType(StatEnum.Pig,                                   "Pig",          "Pig",           "YOUR_GOOGLE_PLAY_ID_15", string.Empty);
	public static readonly StatType SeaStar = new StatType(StatEnum.SeaStar,                           "SeaStar",      "SeaStar",       "YOUR_GOOGLE_PLAY_ID_16", string.Empty);
	public static readonly StatType Toaster = new StatType(StatEnum.Toaster,                           "Toaster",      "Toaster",       "YOUR_GOOGLE_PLAY_ID_17", string.Empty);
	public static readonly StatType GamePlayedPie = new StatType(StatEnum.GamePlayedPie,               "GamePlayedPie","GamePlayedPie", "YOUR_GOOGLE_PLAY_ID_18", string.Empty);
	public static readonly StatType GamePlayedSpace = new StatType(StatEnum.GamePlayedSpace,           "GamePlayedSpace","GamePlayedSpace","YOUR_GOOGLE_PLAY_ID_19", string.Empty);
	public static readonly StatType GamePlayedSea = new StatType(StatEnum.GamePlayedSea,               "GamePlayedSea", "GamePlayedSea", "YOUR_GOOGLE_PLAY_ID_20", string.Empty);
	public static readonly StatType GamePlayedSavannah = new StatType(StatEnum.GamePlayedSavannah,     "GamePlayedSavannah","GamePlayedSavannah","YOUR_GOOGLE_PLAY_ID_21", string.Empty);
	public static readonly StatType Taps = new StatType(StatEnum.Taps,                                 "Taps",         "Taps",           "YOUR_GOOGLE_PLAY_ID_22", string.Empty);
	public static readonly StatType SecondsPlayed = new StatType(StatEnum.SecondsPlayed,               "SecondsPlayed", "SecondsPlayed",   "YOUR_GOOGLE_PLAY_ID_23", string.Empty);
	public static readonly StatType PowerUpMagnet = new StatType(StatEnum.PowerUpMagnet,               "PowerUpMagnet", "PowerUpMagnet",   "YOUR_GOOGLE_PLAY_ID_24", string.Empty);
	public static readonly StatType PowerUpFreeze = new StatType(StatEnum.PowerUpFreeze,               "PowerUpFreeze", "PowerUpFreeze",   "YOUR_GOOGLE_PLAY_ID_25", string.Empty);
	public static readonly StatType BonusTime = new StatType(StatEnum.BonusTime,                       "BonusTime",     "BonusTime",       "YOUR_GOOGLE_PLAY_ID_26", string.Empty);
	public static readonly StatType PirateBunny = new StatType(StatEnum.PirateBunny,                   "PirateBunny",   "PirateBunny",     "YOUR_GOOGLE_PLAY_ID_27", string.Empty);
	public static readonly StatType TribalBunny = new StatType(StatEnum.TribalBunny,                   "TribalBunny",   "TribalBunny",     "YOUR_GOOGLE_PLAY_ID_28", string.Empty);
	public static readonly StatType SpaceBunny = new StatType(StatEnum.SpaceBunny,                     "SpaceBunny",    "SpaceBunny",      "YOUR_GOOGLE_PLAY_ID_29", string.Empty);
	public static readonly StatType BeanCan = new StatType(StatEnum.BeanCan,                           "BeanCan",       "BeanCan",         "YOUR_GOOGLE_PLAY_ID_30", string.Empty);
	public static readonly StatType Bean = new StatType(StatEnum.Bean,                                 "Bean",          "Bean",            "YOUR_GOOGLE_PLAY_ID_31", string.Empty);
	public static readonly StatType Carrot = new StatType(StatEnum.Carrot,                             "Carrot",        "Carrot",          "YOUR_GOOGLE_PLAY_ID_32", string.Empty);
	public static readonly StatType Coffee = new StatType(StatEnum.Coffee,                             "Coffee",        "Coffee",          "YOUR_GOOGLE_PLAY_ID_33", string.Empty);
	public static readonly StatType DinoSkull = new StatType(StatEnum.DinoSkull,                       "DinoSkull",     "DinoSkull",       "YOUR_GOOGLE_PLAY_ID_34", string.Empty);
	public static readonly StatType DinoHead = new StatType(StatEnum.DinoHead,                         "DinoHead",      "DinoHead",        "YOUR_GOOGLE_PLAY_ID_35", string.Empty);
	public static readonly StatType DinoJaw = new StatType(StatEnum.DinoJaw,                           "DinoJaw",       "DinoJaw",         "YOUR_GOOGLE_PLAY_ID_36", string.Empty);
	public static readonly StatType Egg = new StatType(StatEnum.Egg,                                   "Egg",           "Egg",             "YOUR_GOOGLE_PLAY_ID_37", string.Empty);
	public static readonly StatType BaseballHat = new StatType(StatEnum.BaseballHat,                   "BaseballHat",   "BaseballHat",     "YOUR_GOOGLE_PLAY_ID_38", string.Empty);
	public static readonly StatType Bottle = new StatType(StatEnum.Bottle,                             "Bottle",        "Bottle",          "YOUR_GOOGLE_PLAY_ID_39", string.Empty);
	public static readonly StatType Message = new StatType(StatEnum.Message,                           "Message",       "Message",         "YOUR_GOOGLE_PLAY_ID_40", string.Empty);
	public static readonly StatType Lifesaver = new StatType(StatEnum.Lifesaver,                       "Lifesaver",     "Lifesaver",       "YOUR_GOOGLE_PLAY_ID_41", string.Empty);
	public static readonly StatType PieSlice = new StatType(StatEnum.PieSlice,                         "PieSlice",      "PieSlice",        "YOUR_GOOGLE_PLAY_ID_42", string.Empty);
	public static readonly StatType Plant = new StatType(StatEnum.Plant,                               "Plant",         "Plant",           "YOUR_GOOGLE_PLAY_ID_43", string.Empty);
	public static readonly StatType PlasmaBall = new StatType(StatEnum.PlasmaBall,                     "PlasmaBall",    "PlasmaBall",      "YOUR_GOOGLE_PLAY_ID_44", string.Empty);
	public static readonly StatType Missile = new StatType(StatEnum.Missile,                           "Missile",       "Missile",         "YOUR_GOOGLE_PLAY_ID_45", string.Empty);
	public static readonly StatType Toast = new StatType(StatEnum.Toast,                               "Toast",         "Toast",           "YOUR_GOOGLE_PLAY_ID_46", string.Empty);
	public static readonly StatType WalkieTalkie = new StatType(StatEnum.WalkieTalkie,                 "WalkieTalkie",  "WalkieTalkie",    "YOUR_GOOGLE_PLAY_ID_47", string.Empty);
		
	/// <summary>
	/// The StatEnum key this instance is registered under in BY_ENUM; GetEnum returns it.
	/// </summary>
	private readonly StatEnum id;
	/// <summary>
	/// Set once in the constructor and exposed only through IsCumulative; nothing inside this class
	/// acts on it.
	/// </summary>
	private readonly bool cumulative;
	private readonly string name;
	private readonly string googleCode;
	private readonly string appleCode;
	/// <summary>
	/// For every instance except None, UID holds the same string as name.
	/// </summary>
	private readonly string UID;
		
	/// <summary>
	/// Filled once by the static constructor and only read afterwards, through GetFromEnum.
	/// </summary>
	private static readonly Dictionary<StatEnum, StatType> BY_ENUM;
	
	/// <summary>
	/// The parameter order differs from Level's constructor, which takes UID before name.
	/// cumulative is optional and defaults to true, so only entries that need false pass it.
	/// </summary>
	private StatType(StatEnum id, string name, string UID, string googleCode, string appleCode, bool cumulative = true)
	{
		this.id = id;
		this.cumulative = cumulative;
		this.name = name;
		this.UID = UID;
		this.googleCode = googleCode;
		this.appleCode = appleCode;
	} 
	
	/// <summary>
	/// C# runs all static field initializers in declaration order before this body, so every
	/// instance yielded by Values already exists when it is added. Dictionary.Add throws
	/// ArgumentException on a repeated StatEnum, so two entries sharing an enum value would make
	/// the type fail to initialize, and every later use of StatType would throw
	/// TypeInitializationException.
	/// </summary>
	static StatType(){
		
		BY_ENUM = new Dictionary<StatEnum, StatType>();
		
		foreach(StatType s in StatType.Values)
		{
			BY_ENUM.Add(s.GetEnum(), s);
		}
	}
	
	/// <summary>
	/// An iterator: each enumeration starts a fresh pass over the same shared instances, in the
	/// order written here, which matches declaration order.
	/// </summary>
	public static IEnumerable<StatType> Values
	{
		get 
		{
			// Every field declared above appears here exactly once, 48 in total; an entry missing
			// from this list is never indexed in BY_ENUM.
			yield return None;
			yield return SavannahBestLevel;
			yield return AtSeaBestLevel;	
			yield return InSpaceBestLevel;
			yield return PieAttackBestLevel;
			
			yield return BunniesBonked;
			yield return Pie;
			yield return Diamond;
			yield return Sushi;
			yield return TopHat;
			yield return Krystal;
			yield return Birdy;
			yield return Bomb;
			yield return Fish;
			yield return Beacon;
			yield return Pig;
			yield return SeaStar;
			yield return Toaster;
			yield return GamePlayedPie;
			yield return GamePlayedSpace;
			yield return GamePlayedSea;
			yield return GamePlayedSavannah;
			yield return Taps;
			yield return SecondsPlayed;
			yield return PowerUpMagnet;
			yield return PowerUpFreeze;
			yield return BonusTime;
			yield return PirateBunny;
			yield return TribalBunny;
			yield return SpaceBunny;
			yield return BeanCan;
			yield return Bean;
			yield return Carrot;
			yield return Coffee;
			yield return DinoSkull;
			yield return DinoHead;
			yield return DinoJaw;
			yield return Egg;
			yield return BaseballHat;
			yield return Bottle;
			yield return Message;
			yield return Lifesaver;
			yield return PieSlice;
			yield return Plant;
			yield return PlasmaBall;
			yield return Missile;
			yield return Toast;
			yield return WalkieTalkie;

		}
	}
	
	internal string GetName()
	{
		return name;
	}
	
	internal string GetGoogleCode()
	{
		// Returns the Google code string stored at construction; each entry above passes its own
		// distinct value.
		return googleCode;
	}
	
	internal string GetAppleCode()
	{
		// Returns the Apple code string; each instance declared here passes string.Empty for it.
		return appleCode;
	}
	
	internal string GetUID()
	{
		return UID;
	}
	
	internal StatEnum GetEnum()
	{
		return id;
	}
	
	/// <summary>
	/// Returns false only for the four best-level entries and true for every other instance,
	/// including None.
	/// </summary>
	internal bool IsCumulative()
	{
		return cumulative;
	}
	
	/// <summary>
	/// A direct dictionary lookup: constant time, and it throws KeyNotFoundException for a StatEnum
	/// value that has no instance listed in Values.
	/// </summary>
	internal static StatType GetFromEnum(StatEnum statEnum)
	{
		return BY_ENUM[statEnum];
	}	
}
}
