/*
 * Four directions of travel; Left2Right is 0, the default value.
 */
namespace BunnyBonker
{
    public enum Direction
    {
        Left2Right,
        Right2Left,
        Top2Down,
        Down2Top
    }
}
