using UnityEngine;

public class AutoLayout : MonoBehaviour {
  public int position;
  public bool scaleToScreen = false;
  public int xBorder = 0;
  public int yBorder = 0;
  
	// Use this for initialization
	void Start () {

    // Without a 2D Toolkit sliced sprite, Start does nothing.
    tk2dSlicedSprite sl = (tk2dSlicedSprite)gameObject.GetComponent("tk2dSlicedSprite");
		 
		if (sl == null) {
			return;
		}

    
		if (scaleToScreen) {
			Vector2 v2;	
			v2 = new Vector2();
			v2.x = GarsaLio.ScreenLayout.Get2dTKScreenWidth();
      v2.y = GarsaLio.ScreenLayout.Get2dTKScreenHeight();
      // The border comes off both sides: width 800 with xBorder 10 gives 780.
      v2.x-=xBorder*2;
      v2.y-=yBorder*2;
      sl.dimensions = v2; 
		}
	}
}
