/*
 * Effect names; None is 0, so an unset field holds None and the effects start at 1.
 */
namespace BunnyBonker
{
    public enum FxNames
    {
        None = 0,
        Boom,
        Hit,
        Ripple,
        FishSlap,
        ToasterZap,
        EggSplatter,
        PieSplatter,
        PieSplatterGround,
        SmokePuff,
        SmokePuffMagic,
        ZapHit,
        Plasma
    }
}
