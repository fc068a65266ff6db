/*
 * Keys for player statistics as ints, from None at 0 up to WalkieTalkie at 47.
 */
namespace BunnyBonker
{
    public enum StatEnum : int
    {
        None = 0,
        /// <summary>
        /// The four best-level entries take 1 to 4, and BunniesBonked follows at 5.
        /// </summary>
        SavannahBestLevel,
        AtSeaBestLevel,
        InSpaceBestLevel,
        PieAttackBestLevel,
        BunniesBonked,
        Pie,
        Diamond,
        Sushi,
        TopHat,
        Krystal,
        Bird,
        Bomb,
        Fish,
        Beacon,
        Pig,
        SeaStar,
        Toaster,
        /// <summary>
        /// GamePlayed entries run from 18 to 21 in Pie, Space, Sea, Savannah order.
        /// </summary>
        GamePlayedPie,
        GamePlayedSpace,
        GamePlayedSea,
        GamePlayedSavannah,
        Taps,
        SecondsPlayed,
        PowerUpMagnet,
        PowerUpFreeze,
        BonusTime,
        PirateBunny,
        TribalBunny,
        SpaceBunny,
        BeanCan,
        Bean,
        Carrot,
        Coffee,
        DinoSkull,
        DinoHead,
        DinoJaw,
        Egg,
        BaseballHat,
        Bottle,
        Message,
        Lifesaver,
        PieSlice,
        Plant,
        PlasmaBall,
        Missile,
        Toast,
        /// <summary>
        /// Add new names after this one, because an earlier insert shifts every later value.
        /// </summary>
        WalkieTalkie
    }
}
