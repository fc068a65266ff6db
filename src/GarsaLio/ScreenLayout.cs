/*
 * A lazily created singleton that finds the tk2d camera and one scene object per Anchor value
 * except None, then backs the static screen helpers. The screen edges come from the camera's
 * ScreenExtents, width and height are derived from those edges, and the scale ratios divide them
 * by a base resolution. The objects are looked up only once, when Instance is first read, so they
 * must exist in the scene by then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BunnyBonker;

namespace GarsaLio
{
	public class ScreenLayout
	{
		
    /// <summary>
    /// Anchor objects keyed by Anchor. A scene object that is not found is stored as null, and
    /// Anchor.None has no entry.
    /// </summary>
    public Dictionary<Anchor, GameObject> anchors {get; private set;}
    /// <summary>
    /// The reference size the Convert helpers use to turn base-layout coordinates into camera
    /// units.
    /// </summary>
    public static float baseWidth = 800;
    public static float baseHeight = 480;
    public tk2dCamera camera2d {get; private set;}
		private static Dictionary<Anchor, Vector3> anchorsVector3;
		
		private static ScreenLayout _instance;
    public static ScreenLayout Instance
    {
      get
      {
        if(_instance == null)
        {
          _instance = new ScreenLayout();
        }
        return _instance;
      }
    }
    
    public ScreenLayout() {
      anchors = new  Dictionary<Anchor, GameObject>();
      anchorsVector3 = new  Dictionary<Anchor, Vector3>();
      registerLayoutElements();
    }

    private void registerLayoutElements () {
      registerCamera();
      registerAnchors();
    }
    
    private void registerCamera() {
      GameObject camera =  GameObject.Find("_tk2dCamera");
      if (!camera) {
        camera = GameObject.Find("_tk2dCamera_editor");
      }
      
      if (!camera ) {
        Debug.LogWarning("No camera found!");
      }
      camera2d = (tk2dCamera) camera.GetComponent("tk2dCamera");
      if (!camera2d) {
        Debug.LogWarning("No tk2dCamera found!");
      }
      
    }
    
    private void registerAnchors() {
      foreach (Anchor anchor in Enum.GetValues(typeof(Anchor))) {
        if (anchor != Anchor.None) {
          // Scene objects must be named "Anchor_" followed by the enum member name.
          anchors.Add( anchor, GameObject.Find("Anchor_" + anchor.ToString()));
          anchorsVector3.Add( anchor, new Vector3(0f, 0f, 0f));
        }
      }
      
    }
    /// <summary>
    /// Copies the anchor's world position into the vector and returns it. Because the struct
    /// argument is a copy, only the return value carries the result.
    /// </summary>
    public static Vector3 GetScreenAnchorPosition(Anchor anchor, Vector3 store) {
      store.x = Instance.anchors[anchor].transform.position.x;
      store.y = Instance.anchors[anchor].transform.position.y;
      store.z = Instance.anchors[anchor].transform.position.z;
      return store;
    }
    
    /// <summary>
    /// Stores the position in the shared per-anchor dictionary before returning it. Anchor.None
    /// throws KeyNotFoundException.
    /// </summary>
    public static Vector3 GetScreenAnchorPosition(Anchor anchor) {
      anchorsVector3[anchor] = Instance.anchors[anchor].transform.position;
      return anchorsVector3[anchor];
    }

    public static float GetScreenBottom() {
      return Instance.camera2d.ScreenExtents.yMax;
    }

    public static float GetScreenTop() {
      return Instance.camera2d.ScreenExtents.yMin;
    }

    public static float GetScreenLeft() {
      return Instance.camera2d.ScreenExtents.xMin;
    }

    public static float GetScreenRight() {
      return Instance.camera2d.ScreenExtents.xMax;
    }
    
    public static float GetScreenXcenter() {
       Rect r = Instance.camera2d.ScreenExtents;
               float left = r.xMin;
       float right = r.xMax;
       return (right + left) * 0.5f;
    }
    
    public static float GetScreenYcenter() {
       Rect r = Instance.camera2d.ScreenExtents;
               float bottom = r.yMin;
       float top = r.yMax;
       return (top + bottom) * 0.5f;
    }
    
    /// <summary>
    /// Converts an x in baseWidth units to camera units: x 400 with baseWidth 800 on a screen 1600
    /// wide gives 800.
    /// </summary>
    public static float ConvertXTo2dTKScreenCoord (float x) {
      float val = x / ScreenLayout.baseWidth;
      return ScreenLayout.Get2dTKScreenWidth () * val;
    }
    
    /// <summary>
    /// Both branches give right minus left, because for a negative left, |left| + right is the same
    /// value.
    /// </summary>
    public static float Get2dTKScreenWidth() {
      float w;
    	float left = ScreenLayout.GetScreenLeft();
			
      float right = ScreenLayout.GetScreenRight();
			
      if (left < 0 ) {
        w = Math.Abs(left) + right;
      }  else {
        w = right - left;
      }
   		
      return w;
    }
    
    public static float ConvertYTo2dTKScreenCoord (float y) {
      float val = y / ScreenLayout.baseHeight;
      return ScreenLayout.Get2dTKScreenHeight () * val;
    }
    
    /// <summary>
    /// Both branches compute top minus bottom: a bottom of -240 and a top of 240 give 480.
    /// </summary>
    public static float Get2dTKScreenHeight() {
      float h;
    	float top = ScreenLayout.GetScreenTop();
			
      float bottom = ScreenLayout.GetScreenBottom();
			
      if (bottom < 0 ) {
        h = Math.Abs(bottom) + top;
      }  else {
        h = top - bottom;
      }
		
      return h;
    }
    
    /// <summary>
    /// Only x and y are converted, and z passes through unchanged.
    /// </summary>
    public static Vector3 ConvertTo2dTKScreenCoord(Vector3 vector) {
      vector.x = ConvertXTo2dTKScreenCoord (vector.x);
      vector.y = ConvertYTo2dTKScreenCoord (vector.y);     
      return vector;
    }
    
 		/// <summary>
 		/// Ratio of the current screen width to the base resolution's width: a width of 640 against
 		/// 1280 gives 0.5, and any other resolution gives 1.
 		/// </summary>
 		public static float GetScreenSizeScaleOffsetX(BunnyBonker.ResolutionsType baseResolution) {
			switch (baseResolution) {
				case(ResolutionsType.Mid_1280x1024):
					return Get2dTKScreenWidth() / 1280;				
				case(ResolutionsType.Default_800x480):
					return Get2dTKScreenWidth() / 800;
      	default:
					return 1;
			}
		}     

 		/// <summary>
 		/// The vertical counterpart, which divides the height by 1024 or 480.
 		/// </summary>
 		public static float GetScreenSizeScaleOffsetY(BunnyBonker.ResolutionsType baseResolution) {
			switch (baseResolution) {
				case(ResolutionsType.Mid_1280x1024):
					return Get2dTKScreenHeight() / 1024;				
				case(ResolutionsType.Default_800x480):
					return Get2dTKScreenHeight() / 480;				
      	default:
					return 1;
			}
		}     
               
	}  

}
