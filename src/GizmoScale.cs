/*
 * Hides the linked objects on awake and, while gizmos draw, sets their local scale to a uniform
 * scale value.
 */
using UnityEngine;

public class GizmoScale : MonoBehaviour {
  public float scale = 1f;
  public GameObject[] linkScale;
 
  Vector3 storeScale = new Vector3(1,1,1);
  
  void Awake() {
    if (linkScale != null) 
    {
      foreach (GameObject g in linkScale) {
        g.SetActive(false);
      }
    }
  }
  
  public void OnDrawGizmos() {    
    if (linkScale != null) 
    {
      storeScale.Set(scale, scale, scale);
      foreach (GameObject g in linkScale) {
        g.transform.localScale = storeScale;
      }
     }
  }
}
