/*
 * The base for gizmo components: updatePositionOffset fills store with the world position raised
 * by offset_Y, for subclasses to draw at.
 */
using UnityEngine;

public class GizmoTemplate : MonoBehaviour {
  public float offset_Y = 0f;
  
  protected Vector3 store = new Vector3();
  
  protected void updatePositionOffset() {
    store.Set(transform.position.x, transform.position.y + offset_Y, transform.position.z);
  }
}
