/*
 * Selects which score total applies: level total 0, chapter total 1.
 */
namespace BunnyBonker
{
    public enum ScoreTotalType : int
    {
        LevelTotal = 0,
        ChapterTotal = 1
    }
}
