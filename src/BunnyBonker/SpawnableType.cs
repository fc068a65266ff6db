/*
 * Spawnable categories as ints: None 0, All 1, then Payload 2 through Bunny 5.
 */
namespace BunnyBonker
{
    public enum SpawnableType : int
    {
        None = 0,
        All,
        Payload,
        Entity,
        Fx,
        Bunny
    }
}
