/*
 * Two HUD colours; Beige is 0 and so is the default.
 */
namespace BunnyBonker
{
    public enum HudColors
    {
        Beige,
        DarkBlue
    }
}
