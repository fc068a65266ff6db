/*
 * Three actions; Deactivate is 0, so an unset field holds Deactivate.
 */
namespace BunnyBonker
{
    public enum CatcherAction
    {
        Deactivate,
        Explode,
        Pop
    }
}
