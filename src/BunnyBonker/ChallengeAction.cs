/*
 * Three actions: Capture is 0 and Entities_Killed is 2, by position.
 */
namespace BunnyBonker
{
    public enum ChallengeAction
    {
        Capture,
        Explode,
        Entities_Killed
    }
}
