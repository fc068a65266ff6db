using System;
using UnityEngine;

/// <summary>
/// A component which controls ui item to change its texture based off of what the ui item is
/// Up/Down/Hover, etc. It requires that it is attached to an object that has a tk2dUIItem attached
/// 
/// If an individual texture field is null, it will ignore it.
/// 
/// Has validation and should never error out. Will remain in previous state unless specific texture state are assigned.
/// </summary>
public class UIGraphic : tk2dUIBaseItemControl
{

	public string downButtonGraphic;
	public string upButtonGraphic;
	public string clickButtonGraphic;
	public string releaseButtonGraphic;
	
	private tk2dBaseSprite   sprite;
	private string baseTexture;
	
	/// <summary>
	/// Only states with a non-null name are hooked. OnDisable checks the same fields, so changing
	/// them while enabled can leave a handler attached.
	/// </summary>
	void OnEnable()
	{
		if (uiItem)
		{			
			if (downButtonGraphic != null) 
				uiItem.OnDown += PlayDownGraphic;
			if (upButtonGraphic != null) 
				uiItem.OnUp += PlayUpGraphic;
			if (clickButtonGraphic != null) 
				uiItem.OnClick += PlayClickGraphic;
			if (releaseButtonGraphic != null) 
				uiItem.OnRelease += PlayReleaseGraphic;		
		}
	}
	
	void OnDisable()
	{
		if (uiItem)
		{
			if (downButtonGraphic != null) 
				uiItem.OnDown -= PlayDownGraphic;
			if (upButtonGraphic != null) 
				uiItem.OnUp -=  PlayUpGraphic;
			if (clickButtonGraphic != null) 
				uiItem.OnClick -= PlayClickGraphic;
			if (releaseButtonGraphic != null) 
				uiItem.OnRelease -= PlayReleaseGraphic;
		}
	}
	
	private void PlayDownGraphic()
	{	
		ChangeGraphic(downButtonGraphic);
	}
	
	private void PlayUpGraphic()
	{	
		ChangeGraphic(upButtonGraphic);
	}
	
	private void PlayClickGraphic()
	{	
		ChangeGraphic(clickButtonGraphic);
	}
	
	private void PlayReleaseGraphic()
	{	
		ChangeGraphic(releaseButtonGraphic);
	}
	
	/// <summary>
	/// The sprite and its starting name are cached on the first non-empty change. An empty name
	/// restores that starting sprite, but only after something has been cached; before that it does
	/// nothing.
	/// </summary>
	private void ChangeGraphic(string textureName)
	{
		
		if (String.IsNullOrEmpty(textureName))
		{	
			if (sprite != null)
				textureName = baseTexture;
			else
				return;
		}
		
		
		else if (sprite == null)
		{
			sprite = gameObject.GetComponent<tk2dBaseSprite>();
			// Stores the sprite shown before any state change, so it can be restored later.
			baseTexture = sprite.CurrentSprite.name;
		}		
		sprite.SetSprite(textureName);
		
	}
}
