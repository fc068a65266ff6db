/*
 * On start, sets the local x and y scale to the horizontal screen-size ratio against a base
 * resolution, limited by maxScaleUp.
 */
using UnityEngine;

public class AutoScaleToScreenSize : MonoBehaviour {
	public BunnyBonker.ResolutionsType baseResolution = BunnyBonker.ResolutionsType.Mid_1280x1024;
	public bool onlyScaleDown = true;
  public float maxScaleUp = 1f;
  	
	void Start () {
		Scale();
	}
	
	private void Scale() {
		float scaleOffset = GarsaLio.ScreenLayout.GetScreenSizeScaleOffsetX(baseResolution);
		
    if (scaleOffset > maxScaleUp) {
      scaleOffset = maxScaleUp;
    }
    
		// With onlyScaleDown set, a ratio of 1.5 becomes 1 even when maxScaleUp allows more.
		if (onlyScaleDown && scaleOffset > 1 ) {
		    scaleOffset = 1;
		}
		
		Vector3 newScale  = transform.localScale;
			newScale.x = scaleOffset;
			newScale.y = scaleOffset;
		
		transform.localScale = newScale;
		
	}
}
