/*
 * Four score fields, from BasicScore at 0 to Best at 3.
 */
namespace BunnyBonker
{
    public enum ScoreField
    {
        BasicScore,
        EntitiesKilled,
        EntitiesSpawned,
        Best
    }
}
