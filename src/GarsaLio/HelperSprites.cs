/*
 * Static helpers that adjust tk2d sprites: uniform x/y scale, mirroring through the sign of the
 * scale, tint or alpha, animator control, and depth bands. Each GameObject overload fetches the
 * component and forwards to the component overload, which does the work.
 */
using BunnyBonker;
using System;
using UnityEngine;

namespace GarsaLio
{
public class HelperSprites
{
	
	#region scale
	
	public static void Scale(GameObject gameObject, float scale)
	{
		HelperSprites.Scale( gameObject.GetComponent<tk2dBaseSprite>(), scale);
	}
	
	/// <summary>
	/// Overwrites x and y with the same value and keeps z, so a positive scale drops any mirroring
	/// Flip set earlier.
	/// </summary>
	public static void Scale(tk2dBaseSprite sprite, float scale)
	{
		Vector3 scaleNew = sprite.scale;
		scaleNew.x = scale;
		scaleNew.y = scale;
		sprite.scale = scaleNew;
	}
	
	#endregion
	
	#region flip
	
	public static void Flip(GameObject gameObject, bool flipX, bool flipY)
	{
		Flip( gameObject.GetComponent<tk2dBaseSprite>(), flipX, flipY);
	}
	
	/// <summary>
	/// Changes only the sign of each axis, never its size: x = -2 with flipX false becomes 2, x = 2
	/// with flipX true becomes -2, and a zero axis stays zero.
	/// </summary>
	public static void Flip(tk2dBaseSprite sprite, bool flipX, bool flipY)
	{
		Vector3 scaleNew = sprite.scale;
		
		if( scaleNew.x < 0 && flipX == false )
		{
			scaleNew.x = Math.Abs(scaleNew.x);
		}
		if( scaleNew.x > 0 && flipX == true )
		{
			scaleNew.x = scaleNew.x * -1;
		}

        if (scaleNew.y < 0 && flipY == false)
        {
            scaleNew.y = Math.Abs(scaleNew.y);
        }
        if (scaleNew.y > 0 && flipY == true)
        {
            scaleNew.y = scaleNew.y * -1;
        }
		
		sprite.scale = scaleNew;
	}

	#endregion

	#region tint

	public static void SetTint(GameObject gameObject, Color tint)
	{
		SetTint( gameObject.GetComponent<tk2dBaseSprite>(), tint);
	}

	public static void SetTint(tk2dBaseSprite sprite, Color tint)
	{
		sprite.color = tint;
	}
	
	#endregion

	#region animation

	public static tk2dSpriteAnimator SpriteAnim( GameObject go, float durationInSec = 0.0f, AnimAction action = AnimAction.play, string animationClip = null ){
		return HelperSprites.SpriteAnim( go.GetComponent<tk2dSpriteAnimator>(), durationInSec, action, animationClip );
	}

	public static tk2dSpriteAnimator SpriteAnim( tk2dSpriteAnimator sprite, float durationInSec = 0.0f, AnimAction action = AnimAction.play, string animationClip = null )
	{
		if (sprite == null)
		{
			Debug.Log( "Sprite is null!" );
				return sprite;
		}

		int numberOfFrames = sprite.DefaultClip.frames.Length;

		if( action == AnimAction.stop )
		{
			sprite.Stop();		
			return sprite;
		}
		else if( action == AnimAction.pause )
		{
			sprite.Pause();		
			return sprite;
		}

		if( durationInSec > 0.0f )
		{
            // Spreads the default clip's frames over the requested time, e.g. 4 frames over 0.5 s
            // gives (1/0.5)*4 = 8 fps. This rewrites the default clip's fps even when a named clip
            // is then played.
            sprite.DefaultClip.fps = ((1.0f / durationInSec) * numberOfFrames);
		}
		
		if( action == AnimAction.play )
		{			
			if( string.IsNullOrEmpty( animationClip ) == false )
			{
				sprite.Play( animationClip );
			}
			else
			{
            sprite.Play();
		}
				
			
		}

		return sprite;
	}



	#endregion

	#region HudZpos

	public static void SetHudLevel( GameObject go, int level ){

		Vector3 zPos = go.transform.position;
		// Spaces levels 20 units apart from a base of 100 with up to ±8 of random offset, so level
		// 2 lands in 132 to 148 and never overlaps level 1 or 3.
		zPos.z = 100 + (level * 20);
		zPos.z += UnityEngine.Random.Range(-8f,8f);
		go.transform.position = zPos;

	}


	#endregion
	
	#region alpha

	///Sets the alpha of the sprite's tint
	public static void SetAlpha(tk2dSpriteAnimator sprite, float alpha = 1.0f)
	{
		SetAlpha(sprite.Sprite, alpha);
	}
	
	public static void SetAlpha(tk2dBaseSprite sprite, float alpha = 1.0f)
	{
		var newColor = sprite.color;
		newColor.a = alpha;
		sprite.color = newColor;
	}
	
	#endregion
} // end class
} // end namespace
