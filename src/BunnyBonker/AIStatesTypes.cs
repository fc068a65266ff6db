/*
 * Lists the AI states; None is 0, so Deactivate is 1 and the rest count up.
 */
namespace BunnyBonker
{
    public enum AIStatesTypes
    {
        None = 0,
        Deactivate,
        LookUp,
        Jump,
        Peek,
        Hide,
        Hit,
        Physic,
        Floating,
        AntiGravity,
        RocketFull,
        RocketEmpty,
        RocketAntiGravity
    }
}
