/*
 * In the editor, draws the assigned icon, by texture name, at the object's position raised by
 * offset_Y.
 */
using UnityEngine;

public class GizmoPlane : GizmoTemplate {
  public Texture2D icon;
 
  public void OnDrawGizmos() {
    updatePositionOffset();    
    if (icon != null) 
    {
     Gizmos.DrawIcon(store, icon.name, true);
    }
  }
}
