/*
 * Keeps a trail object following the player's finger and hit-tests touches against objects tagged
 * ShootingObject. The component subscribes to the static FingerGestures events in OnEnable and
 * removes them again on disable and destroy, so a disabled component receives no finger events. A
 * trail is spawned in Awake at a fixed position. Move events then place the trail at the world
 * point that RayTracer gives for the screen position.
 */
using UnityEngine;

public class FingerSwipe : MonoBehaviour
{
    /// <summary>
    /// Null until LoadTrail runs. A destroyed trail also compares equal to null in Unity, which
    /// lets the next move-begin from finger 0 create a replacement.
    /// </summary>
    GameObject trail;    //trail that follows the finger

    /// <summary>
    /// Awake runs before OnEnable, so the trail already exists by the time any finger event can
    /// arrive.
    /// </summary>
    void Awake()
    {
        //show a default trail when the game starts
        LoadTrail(new Vector3(600, 0, -5));
    }

    void OnEnable()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
    }

    void OnDisable()
    {
		UnsubscribeEvent();
    }

    /// <summary>
    /// Unsubscribing also on destroy is harmless after OnDisable has already run, because removing
    /// a handler that is not attached does nothing to a C# event.
    /// </summary>
    void OnDestroy()
    {
		UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
    }

    void Start()
    {
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        CheckTargets(fingerPos);
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
    }

    /// <summary>
    /// Only finger 0 can create a trail, but a move-begin from any finger moves an existing one, so
    /// a second finger makes the trail jump to its position.
    /// </summary>
    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 screenPos)
    {
        Vector3 worldPos = RayTracer.GetWorldPos(screenPos);

        if (fingerIndex == 0 && trail == null)
        {
            LoadTrail(worldPos);
        }else if (trail != null)
        {
            trail.transform.position = worldPos;
        }
                
    }

    /// <summary>
    /// Hit-tests first and then moves the trail, on every move event.
    /// </summary>
    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 screenPos)
    {
        CheckTargets(screenPos);

        if (trail != null)
        {
            Vector3 worldPos = RayTracer.GetWorldPos(screenPos);
            trail.transform.position = worldPos;
        }

    }

    void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 screenPos)
    {
        if (trail != null)
        {
          
        }
    }

    void LoadTrail(Vector3 worldPos)
    {
        // Loads the "Trail" asset from a Resources folder and clones it at the given position with
        // no rotation.
        trail = GameObject.Instantiate(Resources.Load("Trail"), worldPos, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// Returns true only when RayTracer.PickObject finds an object tagged ShootingObject. If
    /// nothing is hit, the bool conversion makes it return false.
    /// </summary>
    bool CheckTargets(Vector2 fingerPos)
    {
        GameObject foundGameObject = RayTracer.PickObject(fingerPos, 1000);
        if ((bool)foundGameObject == false)
            return false;

        if (foundGameObject.transform.tag == "ShootingObject")
            return true;

        return false;
    }
}
