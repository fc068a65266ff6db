/*
 * On awake, moves moveMe, or this object when none is set, to the x and y of the chosen screen
 * anchor, with z taken from this object.
 */
using UnityEngine;
using GarsaLio;

public class MoveToAnchor : MonoBehaviour {
    public Anchor anchor;
    public GameObject moveMe;

    private void Awake() {
        moveToAnchor();

    }
	
    // Use this for initialization
    void Start () {
	
    }

    void moveToAnchor() {
        Vector3 v = transform.position;
        // Reads the anchor through ScreenLayout.Instance, so the first use here builds the
        // singleton during Awake.
        v.x = GarsaLio.ScreenLayout.Instance.anchors[anchor].transform.position.x;
        v.y = GarsaLio.ScreenLayout.Instance.anchors[anchor].transform.position.y;

        if (moveMe == null) {
            moveMe = this.gameObject;
        }
        moveMe.transform.position = v;
    }

}
