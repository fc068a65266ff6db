using UnityEngine;


/// <summary>
/// <para>
/// Use this script to see the FPS of your application. Can be attached to some object, a HUD GUIText is not required to see it.
/// </para>
/// </summary>
public class fpsTextMesh : MonoBehaviour
{
	public GameObject textObject;
    [Tooltip("How often should the number should be updated")]
    public float updateInterval = 0.5f;

    private tk2dTextMesh textMesh;
    private float accum;
    private int frames;
    private float timeleft;
    private void Start()
    {
        // Disabling here means Update never runs without a text mesh to write to.
        if ( textObject == null )
        {
            Debug.Log("UtilityFramesPerSecond needs a TextMesh component!");
            this.enabled = false;
            return;
        }

		textMesh = textObject.GetComponent<tk2dTextMesh>();

        timeleft = this.updateInterval;
    }

    private void Update()
    {
        timeleft -= Time.unscaledDeltaTime;
        // Sums per-frame rates scaled by timeScale, so a paused game reads 0. For example, 15
        // frames of 1/30 s sum to 450, which averages to 30.
        accum += Time.timeScale / Time.unscaledDeltaTime;
        ++frames;
        if ( timeleft <= 0.0 )
        {
            float fps = accum / frames;
            string color;
            // Bands are below 10, 10 up to 30, and 30 or more.
            if ( fps < 10 )
            {
                color = "^6"; // red
            }
            else
            {
                if ( fps < 30 )
                {
                    color = "^4"; // yellow
                }
                else
                {
                    color = "^0"; // black;
                }
            }
            string text = string.Format( "{0}{1:F2} FPS", color, fps);
            this.textMesh.text = text;
            // Resets the window so each reading averages only the frames since the last one.
            this.timeleft = this.updateInterval;
            this.accum = 0;
            frames = 0;
			textMesh.Commit();
        } // if
    } // Update
}
