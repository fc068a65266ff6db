/*
 * Power-ups with fixed values 1 to 3; None is 0.
 */
namespace BunnyBonker
{
    public enum PowerUpType
    {
        None = 0,
        Clock = 1,
        FreezeTime = 2,
        AntiGravity = 3
    }
}
