/*
 * Marker that stays slightly in front of a tracked object every frame and, once Blink is called,
 * switches between two colors every 0.1 seconds. SetObjectToTrack resets the blink state because
 * instances are reused.
 */
using GarsaLio;
using UnityEngine;

public class Target : SpawnableFx
{
    private GameObject followMe;
    public tk2dBaseSprite sprite;
    public Color defaultColor;
    public Color blinkColor;
    private bool blink = false;
    private bool blinkOn = false;
    private float nextBlink = 0;

    public Target()
    {
    }

    internal void SetObjectToTrack(GameObject followMe)
    {
        // Reset everything, target is reused
        blink = false;
        blinkOn = false;
        nextBlink = 0;
        sprite.color = defaultColor;

        this.followMe = followMe;
    }

    private void Update()
    {
        if (blink)
        {
            if (Time.time > nextBlink)
            {
                nextBlink = Time.time + 0.1f; // blink every 0.1
                // blinkOn starts false, so the first tick shows defaultColor and the next one
                // blinkColor.
                if (this.blinkOn)
                {
                    sprite.color = blinkColor;
                }
                else
                {
                    sprite.color = defaultColor;
                }
                blinkOn = !blinkOn;
            }
        }
    }

    /// <summary>
    /// Running in LateUpdate reads the tracked object's position after this frame's Update calls;
    /// with nothing tracked the target stays where it is.
    /// </summary>
    private void LateUpdate()
    {
        if (followMe == null)
        {
            return;
        }

        // follow the entity we know about, matching XYZ
        Vector3 pos = transform.position;
        pos.x = followMe.transform.position.x;
        pos.y = followMe.transform.position.y;
        pos.z = followMe.transform.position.z - 10; // slightly in front of the object

        transform.position = pos;
    }

    internal void Blink()
    {
        blink = true;
    }
}
