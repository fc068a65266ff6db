/*
 * Keys Achievement's lookup; each value needs an achievement in Values.
 */
namespace BunnyBonker
{
    public enum AchievementEnum
    {
        SafariHunter,
        PirateKing,
        SpaceMan,
        PieOverload,
        DiamondFever,
        SushiSlicer,
        HatLover,
        KrystalShock
    }
}
