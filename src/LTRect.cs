/*
 * Wraps a Rect in a class, so every holder shares one rectangle and can change it by reference.
 */
using UnityEngine;

public class LTRect{
	public Rect rect;
	
	public LTRect(float x, float y, float width, float height){
		rect = new Rect(x,y,width,height);
	}

}
