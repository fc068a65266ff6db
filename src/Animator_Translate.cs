/*
 * Tweens the local position to the start position plus the offsets, and can raise the target by
 * the screen-top value. The completion handler is hooked for bounce or loop, so the base handler
 * replays the tween.
 */
using UnityEngine;
using GarsaLio;

public class Animator_Translate : Animator_Simple {

	public bool useScreenTop;

	public Animator_Translate () {}


	internal override void Animate () {
		
		Translate();

	}

	private void Translate(){

		GoTweenConfig		param;

		float extraY = 0;

		// extraY only lifts the outward target, and the bounce return leg always goes to the exact
		// start position.
		if(useScreenTop)
			extraY = ScreenLayout.GetScreenTop();

		if(bounce && bouncing)
			param		= new GoTweenConfig().localPosition( new Vector3(startPos.x, startPos.y, startPos.z));
		else
			param		= new GoTweenConfig().localPosition( new Vector3(startPos.x + this.offsetX, startPos.y + this.offsetY + extraY, startPos.z + this.offsetZ));

		param.easeType	= easeType;
		param.delay		= delay;
		
		if(bounce || loop)
			param.onCompleteHandler += OnAnimationComplete;
		
		Go.to(transform, duration, param);

	}

	
}
