/*
 * Writes a clip rectangle into the shared material each frame, with its corners given relative to
 * the object's starting world position and converted into local space. While playing,
 * revealFraction pulls the top edge toward the bottom, and a selected object draws the rectangle
 * as a gizmo.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class BarbersPoleClipper : MonoBehaviour {
	private Material material;
	private Transform thisTransform;
	private Vector3 origin;
	public Vector3 localPos0 = Vector3.zero;
	public Vector3 localPos1 = new Vector3(1f,1f,0f);
	public float revealFraction = 1f;

	void Awake() {
		thisTransform = transform;
		material = renderer.sharedMaterial;
		// Captured once, so the clip rectangle stays at the same world spot while the object
		// moves.
		origin = thisTransform.position;
	}

	void Update() {
		Vector3 lp0 = thisTransform.worldToLocalMatrix.MultiplyPoint(origin + localPos0);
		Vector3 lp1 = thisTransform.worldToLocalMatrix.MultiplyPoint(origin + localPos1);

		if (Application.isPlaying) {
			revealFraction = Mathf.Clamp01(revealFraction);
			lp1.y = Mathf.Lerp(lp0.y + 1e-05f, lp1.y, revealFraction);	// prevent from ever being inverted
		}

		Vector3 center = (lp0 + lp1) * 0.5f;
		Vector3 scale = (lp1 - lp0) * 0.5f;

		// Holds 1 over the half-size and minus the center over the half-size for each axis: a
		// half-size of 2 and a center of 1 give 0.5 and -0.5.
		Vector4 region = new Vector4(1f/scale.x, 1f/scale.y, -center.x/scale.x, -center.y/scale.y);
		// In edit mode the vector is written only when it differs from the one already on the
		// material.
		if (Application.isPlaying || (!Application.isPlaying && region != material.GetVector("_ClipRegion"))) {
			material.SetVector("_ClipRegion", new Vector4(1f/scale.x, 1f/scale.y, -center.x/scale.x, -center.y/scale.y));
		}
	}

	void OnDrawGizmosSelected() {
		float scale = 0.2f;
		Vector3 size = new Vector3(scale, scale, scale);
		Vector3 min = thisTransform.position + localPos0;
		Vector3 max = thisTransform.position + localPos1;

		Gizmos.color = Color.red;
		Gizmos.DrawCube(min, size);
		Gizmos.DrawCube(max, size);

		Gizmos.DrawLine(new Vector3(min.x, min.y, min.z), new Vector3(max.x, min.y, min.z));
		Gizmos.DrawLine(new Vector3(min.x, min.y, min.z), new Vector3(min.x, max.y, min.z));
		Gizmos.DrawLine(new Vector3(min.x, max.y, min.z), new Vector3(max.x, max.y, min.z));
		Gizmos.DrawLine(new Vector3(max.x, min.y, min.z), new Vector3(max.x, max.y, min.z));
		Gizmos.color = Color.white;
	}
}
