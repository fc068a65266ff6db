/*
 * Shakes the tree with a boing sound each time its hit zone reports a press; the handler is
 * attached on enable and detached on disable.
 */
using UnityEngine;
using GarsaLio;
using BunnyBonker;

public class Tree : MonoBehaviour {


    public tk2dUIItem hitZone;

    private int hits = 0;
    public float scale = 1.0f;


    void OnEnable()
    {
        if (this.hitZone != null)
        {

            this.hitZone.OnDown += this.OnHit;
        }
        
    }
    void OnDisable()
    {
        if (this.hitZone != null)
        {
            this.hitZone.OnDown -= this.OnHit;
        }
    }


    private void OnHit()
    {
        Debug.Log("HIT ME");
        Shake();
    }

    private void Shake()
    {

        HelperSound.PlaySound(SoundNames.Boing);
        // The shake amplitude is 10 units times scale in x and y, lasting 0.4 s.
        HelperAnimate.AnimShocked(this.gameObject, 1.0f, 1.0f * 10 * this.scale, 1.0f * 10 * this.scale, 0.4f);
    }
}
