/*
 * Level names; None is 0, so the levels count from Savannah as 1.
 */
namespace BunnyBonker
{
    public enum LevelEnum
    {
        None = 0,
        Savannah,
        Sea,
        Space,
        Pie
    }
}
