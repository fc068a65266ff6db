/*
 * Horizontal is 0 and the default; Vertical is 1.
 */
namespace BunnyBonker
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
