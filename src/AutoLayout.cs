/*
 * On start, sizes this object's tk2d sliced sprite to the screen size from ScreenLayout, minus
 * borders, but only when scaleToScreen is set.
 */
using UnityEngine;

public class AutoLayout : MonoBehaviour {
  public int position;
  public bool scaleToScreen = false;
  public int xBorder = 0;
  public int yBorder = 0;
  
	// Use this for initialization
	void Start () {

    tk2dSlicedSprite slicedSprite = (tk2dSlicedSprite)gameObject.GetComponent("tk2dSlicedSprite");
		 
		if (slicedSprite == null) {
			return;
		}

    
		if (scaleToScreen) {
			Vector2 dimensions;	
			dimensions = new Vector2();
			dimensions.x = GarsaLio.ScreenLayout.Get2dTKScreenWidth();
      dimensions.y = GarsaLio.ScreenLayout.Get2dTKScreenHeight();
      // Each border is taken from both sides: a width of 1000 with xBorder 20 gives 960.
      dimensions.x-=xBorder*2;
      dimensions.y-=yBorder*2;
      slicedSprite.dimensions = dimensions; 
		}
	}
}
