/*
 * Two choices, Explode and Stick; the default value is Explode.
 */
namespace BunnyBonker
{
    public enum ActionAfterThrow
    {
        Explode,
        Stick
    }
}
