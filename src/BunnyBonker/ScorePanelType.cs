/*
 * Score panel kinds as ints: Win 0, Fail 1, Complete 2, Pie 3.
 */
namespace BunnyBonker
{
    public enum ScorePanelType : int
    {
        Win = 0,
        Fail,
        Complete,
        Pie
    }

}
