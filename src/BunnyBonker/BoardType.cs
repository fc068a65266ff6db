/*
 * Four board kinds; Wave is 0, the default of the enum.
 */
namespace BunnyBonker
{
    public enum BoardType
    {
        Wave,
        Bonk,
        TimeIsUp,
        Score
    }
}
