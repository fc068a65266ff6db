/*
 * Offsets an object from its parent by a scene controller's position times a per-layer factor and
 * a shared scale, giving a parallax effect. Start and OnDrawGizmos zero the local position once
 * and look up the controller by name once. FixedUpdate and the gizmo pass then recompute x and y,
 * so the effect also shows in the editor.
 */
using System;
using UnityEngine;

public class FakeParallax : MonoBehaviour
{
    /// <summary>
    /// Static, so changing it affects every instance at once.
    /// </summary>
    public static float scale = 1.3f;
    private GameObject parallaxController;
    private bool constrollerIsSet;
    private bool positionSet;
    public parallaxLevel parallax;
    public enum parallaxLevel
    {
        Layer_1,
        Layer_2,
        Layer_3,
        Layer_4,
        Layer_5,
        Layer_6,
        Layer_7,
        Fixed
    }

    private String parallaxControllerName = "Parallax_Controller";

    void Awake()
    {
        parallaxController = null;
        constrollerIsSet = false;
        positionSet = false;
    }

    void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor, so new components
        // default to Layer_4.
        parallax = parallaxLevel.Layer_4;
    }

    void Start()
    {
        initPosition();
        initConstroller( parallaxControllerName );       
    }

    void FixedUpdate()
    {
        UpdateParallax();
    }

    public void OnDrawGizmos()
    {
        initPosition();
        initConstroller(parallaxControllerName);
        UpdateParallax();
    }

    /// <summary>
    /// Moves this object relative to its parent according to the controller position and the layer's parallax factor.
    /// </summary>
    public void UpdateParallax()
    {
        if (!constrollerIsSet || parallaxController == null)
        {
            return;
        }

        // With a controller x of 10 on Layer_4, the offset is 10 * -0.4 * 1.3 = -5.2, so x lands
        // 5.2 left of the parent; z is left unchanged. An object with no parent makes this line
        // throw.
        float x = base.transform.parent.position.x + parallaxController.transform.position.x * GetParallax() * scale;
        float y = base.transform.parent.position.y + parallaxController.transform.position.y * GetParallax() * scale;

        setXY(x, y);
    }

    private float GetParallax()
    {
        return GetParallaxDefault( this.parallax );
    }

    private float GetParallaxDefault( parallaxLevel level )
    {
        switch ( level )
        {
            case parallaxLevel.Layer_1:
                return -0.7f;
            case parallaxLevel.Layer_2:
                return -0.6f;
            case parallaxLevel.Layer_3:
                return -0.5f;
            case parallaxLevel.Layer_4:
                return -0.4f;
            case parallaxLevel.Layer_5:
                return -0.3f;
            case parallaxLevel.Layer_6:
                return -0.2f;
            case parallaxLevel.Layer_7:
                return -0.1f;
            // Fixed and any other value give 0, which keeps the object on its parent's x and y.
            default:
                return 0;
        }
    }

    private void initConstroller(String name)
    {
        if (!this.constrollerIsSet)
        {
            this.parallaxController = GameObject.Find(name);
            // Set even when Find returns null, so a missing controller is never searched for again
            // and updates stay off.
            this.constrollerIsSet = true;
        }
    }

    private void initPosition()
    {
        if (!this.positionSet)
        {
            resetPosition();
            this.positionSet = true;
        }
    }

    private void setXY(float x, float y)
    {
        Vector3 position = transform.position;
        position.x = x;
        position.y = y;
        this.transform.position = position;
    }

    private void resetPosition()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
    }
}
