/*
 * Possible next events; None is 0, the default of an unset field.
 */
namespace BunnyBonker
{
    public enum NextEvent
    {
        None = 0,
        ShowBonk,
        StartWave,
        ShowScore,
        ShowLevelTitle,
        ShowLevelOutro
    }
}
