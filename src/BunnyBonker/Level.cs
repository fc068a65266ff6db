/*
 * Defines a fixed set of level instances, each pairing a LevelEnum value with an identifier
 * string, a name and two platform code strings. It also builds a lookup so GetFromEnum can turn a
 * LevelEnum back into its instance. The constructor is private, so the five static fields are the
 * only instances.
 */
using System.Collections.Generic;

namespace BunnyBonker{

public class Level {
	
	public static readonly Level None = new Level(LevelEnum.None, "NULL", string.Empty, string.Empty, string.Empty);
	public static readonly Level Savannah = new Level(LevelEnum.Savannah, "LVLSAVNH", "Level_01_Savannah", 
	                                                  "YOUR_GOOGLE_PLAY_ID_01", string.Empty);
	public static readonly Level Sea = new Level(LevelEnum.Sea, "LVLSEA", "Level_02_Sea", 
	                                             "YOUR_GOOGLE_PLAY_ID_02", string.Empty);
	public static readonly Level Space = new Level(LevelEnum.Space, "LVLSPACE", "Level_03_Space", 
	                                               "YOUR_GOOGLE_PLAY_ID_03", string.Empty);
	public static readonly Level Pie = new Level(LevelEnum.Pie, "LVLPIE", "PieAttack", 
	                                             "YOUR_GOOGLE_PLAY_ID_04", string.Empty);
	
	private readonly LevelEnum id;
	private readonly string UID;
	private readonly string name;
	private readonly string googleCode;
	private readonly string appleCode;
	
	private static readonly Dictionary<LevelEnum, Level> BY_ENUM;
	
	private Level(LevelEnum id, string UID, string name, string googleCode, string appleCode)
	{
		this.id = id;
		this.UID = UID;
		this.name = name;
		this.googleCode = googleCode;
		this.appleCode = appleCode;
	}
	/// <summary>
	/// Static field initializers run before this body, so Values yields fully built instances. Add
	/// throws ArgumentException if two entries share a LevelEnum, and an instance left out of
	/// Values is never indexed.
	/// </summary>
	static Level(){
		
		BY_ENUM = new Dictionary<LevelEnum, Level>();
		
		foreach(Level l in Level.Values)
		{
			BY_ENUM.Add(l.GetEnum(), l);
		}
	}
	
	public static IEnumerable<Level> Values
	{
		get 
		{
			yield return None;
			yield return Savannah;
			yield return Sea;
			yield return Space;
			yield return Pie;
		}
	}
	
	internal string GetName()
	{
		return name;
	}
	
	internal LevelEnum GetEnum()
	{
		return id;
	}
	internal string GetGoogleCode()
	{
		return googleCode;
	}
	internal string GetAppleCode()
	{
		return appleCode;
	}
	
	internal string GetUID()
	{
		return UID;
	}
	
	
	/// <summary>
	/// Throws KeyNotFoundException for any LevelEnum value with no instance listed in Values.
	/// </summary>
	internal static Level GetFromEnum(LevelEnum levelEnum)
	{
		return BY_ENUM[levelEnum];
	}
	
	
}
}
