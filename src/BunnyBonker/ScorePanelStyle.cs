/*
 * Two panel styles: Default is 0 and Pie is 1.
 */
namespace BunnyBonker
{
    public enum ScorePanelStyle
    {
        Default,
        Pie
    }
}
