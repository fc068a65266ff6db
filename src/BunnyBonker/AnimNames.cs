/*
 * Five animation names; BombIgnited is 0, so it is the default.
 */
namespace BunnyBonker
{
    public enum AnimNames
    {
        BombIgnited,
        BirdFlap,
        PigFly,
        Rocket,
        PlasmaBall
    }
}
