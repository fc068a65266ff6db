/*
 * Identifies sound effects by int value, with None at 0 and each later name one higher than the
 * name before it.
 */
namespace BunnyBonker
{
    public enum SoundNames : int
    {
        None = 0,
        /// <summary>
        /// BombExplode is 1, and values rise by one per line, so ChineseBell ends at 49.
        /// </summary>
        BombExplode,
        BunnyBonk,
        BunnyDie,
        BunnyHit,
        Chop,
        EggSplat,
        Hit,
        InterfaceClick,
        LongThrow,
        NewBest,
        CoinPop8bit,
        PowerUp,
        Score,
        ScoreStar,
        ShortThrow,
        Yay,
        Blip,
        Blop,
        Boing,
        KaChing,
        Bomb_Sizzle,
        BombStop,
        Wave_New,
        Wave_End,
        PieSplat,
        PieSplatScreen,
        PieSplatRollover,
        Click,
        Coin1,
        Coin2,
        Diamond,
        Pop1,
        /// <summary>
        /// Pos2 has its own value, 33, separate from Pop1 at 32.
        /// </summary>
        Pos2,
        PowerUp_Magnet,
        PowerUp_Wind,
        Spray,
        TimeOut,
        Ting,
        TamTam,
        EggCrack,
        Punch,
        ChickBaby,
        PigSurprise,
        RocketBurst,
        ElectricZap,
        ElectricSpark,
        EjectTape,
        Chime,
        /// <summary>
        /// Add new names after this one, because an insert anywhere earlier shifts the int of every
        /// later name.
        /// </summary>
        ChineseBell
    }
}
