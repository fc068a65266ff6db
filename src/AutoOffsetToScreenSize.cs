/*
 * On start, sets the local x and y position to the configured offsets, scaled by the screen size
 * relative to a base resolution.
 */
using UnityEngine;

public class AutoOffsetToScreenSize : MonoBehaviour {
    public float localXOffset = 0;	
    public float localYOffset = 0;	
    public BunnyBonker.ResolutionsType baseResolution = BunnyBonker.ResolutionsType.Mid_1280x1024;
		
    void Start () {
        ApplyOffset();
    }
		
    private void ApplyOffset() {
        float scaleX = GarsaLio.ScreenLayout.GetScreenSizeScaleOffsetX(baseResolution);
        float scaleY = GarsaLio.ScreenLayout.GetScreenSizeScaleOffsetY(baseResolution);
			
        // The scale is capped at 1, so offsets shrink on smaller screens but stay as set on larger
        // ones.
        if ( scaleX > 1) {
            scaleX = 1;
        }
			
        if ( scaleY > 1) {
            scaleY = 1;
        }
			
        Vector3 newPos  = transform.localPosition;
			newPos.x = scaleX *  localXOffset;
			newPos.y = scaleY * localYOffset;
  
        transform.localPosition = newPos;
			
    }
}
