/*
 * Three lowercase actions, play, stop and pause; the default is play.
 */
namespace BunnyBonker
{
    public enum AnimAction
    {
        play,
        stop,
        pause
    }
}
