using BunnyBonker;
using UnityEngine;

/// <summary>
/// A component which controls ui item to change the texture gradient of its text mesh based off of what the ui item is
/// Up/Down/Click/Release. It requires that it is attached to an object that has a tk2dUIItem attached
/// 
/// If an individual gradient field is None, the text returns to its original gradient.
/// </summary>
public class UITextGradient : tk2dUIBaseItemControl
{
	public TextureGradient downButtonGradient = TextureGradient.None;
	public TextureGradient upButtonGradient = TextureGradient.None;
	public TextureGradient clickButtonGradient = TextureGradient.None;
	public TextureGradient releaseButtonGradient = TextureGradient.None;
	
	private tk2dTextMesh textMesh;
	private int baseGradient;
	
	void OnEnable()
	{
		if (uiItem)
		{			
			uiItem.OnDown += PlayDownGradient;
			uiItem.OnUp += PlayUpGradient;
			uiItem.OnClick += PlayClickGradient;
			uiItem.OnRelease += PlayReleaseGradient;		
		}
	}
	
	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= PlayDownGradient;
			uiItem.OnUp -=  PlayUpGradient;
			uiItem.OnClick -= PlayClickGradient;
			uiItem.OnRelease -= PlayReleaseGradient;
		}
	}
	
	private void PlayDownGradient()
	{	
		ChangeGradient(downButtonGradient);
	}
	
	private void PlayUpGradient()
	{	
		ChangeGradient(upButtonGradient);
	}
	
	private void PlayClickGradient()
	{	
		ChangeGradient(clickButtonGradient);
	}
	
	private void PlayReleaseGradient()
	{	
		ChangeGradient(releaseButtonGradient);
	}
	
	/// <summary>
	/// Like UIGraphic: the text mesh and its starting gradient are cached on the first non-None
	/// change. None restores that gradient only once it has been cached.
	/// </summary>
	private void ChangeGradient(TextureGradient gradient)
	{
		
		if (gradient == TextureGradient.None)
		{	
			if (textMesh != null)
				gradient = (TextureGradient) baseGradient;
			else
				return;
		}
		
		
		else if (textMesh == null)
		{
			textMesh = gameObject.GetComponent<tk2dTextMesh>();
			baseGradient = textMesh.textureGradient;
		}		
		
		textMesh.textureGradient = (int)gradient;
		// Commit is needed for the tk2d text mesh to rebuild with the new gradient.
		textMesh.Commit();
		
	}
}
