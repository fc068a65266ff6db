/*
 * Two info box kinds: Objective is 0 and BestScore is 1.
 */
namespace BunnyBonker
{
    public enum InfoBoxType
    {
        Objective,
        BestScore
    }
}
