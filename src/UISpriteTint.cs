using UnityEngine;

/// <summary>
/// A component which changes the tint of a sprite when the ui item is pressed down or released up.
/// It requires that it is attached to an object that has a tk2dUIItem attached
/// </summary>
public class UISpriteTint : tk2dUIBaseItemControl
{
	public tk2dBaseSprite   sprite;
	public Color 			downButtonColor;
	public Color 			upButtonColor;
	
	private Color baseColor;

	/// <summary>
	/// The sprite field is assigned by hand and is not looked up on the object.
	/// </summary>
	void OnEnable()
	{
		if (uiItem)
		{			
			uiItem.OnDown += this.SetDownColor;
			uiItem.OnUp += this.SetUpColor;
		}
	}
	
	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= this.SetDownColor;
			uiItem.OnUp -= this.SetUpColor;
		}
	}
	
	private void SetDownColor()
	{	
		ChangeColor(this.downButtonColor);
	}
	
	private void SetUpColor()
	{
		ChangeColor(this.upButtonColor);
	}
	
	private void ChangeColor(Color color)
	{
		// Alpha is forced to full, so a faded sprite becomes opaque on press or release.
		color.a = 1.0f;
		this.sprite.color = color;
	}
	
}
