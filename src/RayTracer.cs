using UnityEngine;

/// <summary>
/// helper functions to trace ray and return the hit object
/// </summary>
public class RayTracer : MonoBehaviour
{
    public RayTracer()
        : base()
    {
    }

    /// <summary>
    /// with a given mouse or touch screen position, tracks the position in the world space on the plane where z is 0.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        // Solves origin.z + t * direction.z = 0. For example, origin z -10 and direction z 1 give
        // t = 10. The ray must not run parallel to the z = 0 plane.
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // z is 0 for 2d
        float distance = (0 - ray.origin.z) / ray.direction.z;
        return ray.GetPoint(distance);
    }

    /// <summary>
    /// with a give mouse or touch screen position, tracks the objects hit at the world space. if multiple objects hit, so long as the objects have colliders, will return the first hit object. z depth default is 1000.
    /// </summary>
    public static GameObject PickObject(Vector2 screenPos, int depth = 1000)
    {
        // Uses 3D physics, so only 3D colliders within depth units can be hit. Physics.Raycast
        // reports the closest one.
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, depth))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
