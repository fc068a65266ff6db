/*
 * Holds shared name strings. The two save-file names are compile-time constants that referencing
 * code embeds, while the pool names are mutable static fields read at run time.
 */
namespace BunnyBonker {
public class Constants
{
	public const string SaveFilePreferences = "bunnybonkerprefs";
	public const string SaveFileScore = "bunnybonkerscores";
    public static string PoolMenu = "Menu";
	public static string PoolBonus = "Bonus";
    public static string PoolEntities = "Entities";
	public static string Pool_Level_03 = "Pool_Level_03";
	
	public static string PoolPrefabBunny = "Bunny";
	public static string PoolPrefabFXanimatedSprite = "FX_AnimatedSprite";	
	
	public static string PoolFx = "Fx";
	public static string PoolProps = "Props";
	public static string PoolPayloads = "Payloads";
	public static string PoolUI = "UI";
}
}
