using UnityEngine;

namespace WelnoVan
{
    /// <summary>
    /// Carries the pause flag; HudManager sets it when the game is paused and clears it on resume.
    /// </summary>
    public class PauseController : MonoBehaviour
    {
        public bool activatePause = false;
    }
}
