using UnityEngine;

/// <summary>
/// A component which plays sound on a particular event (Up/Down/Hover, etc.).
/// It requires that it is attached to an object that has a tk2dUIItem attached
/// </summary>


using BunnyBonker;

public class UISoundItems : tk2dUIBaseItemControl
{
	public SoundNames downButtonSound;
	public SoundNames upButtonSound;
	public SoundNames clickButtonSound;
	public SoundNames releaseButtonSound;
	
	/// <summary>
	/// All four events are always hooked. Per-state silence comes from SoundNames.None in
	/// PlaySound.
	/// </summary>
	void OnEnable()
	{
		if (uiItem)
		{			
			uiItem.OnDown += PlayDownSound;
			uiItem.OnUp += PlayUpSound;
			uiItem.OnClick += PlayClickSound;
			uiItem.OnRelease += PlayReleaseSound;
			
			
		}
	}
	
	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= PlayDownSound;
			uiItem.OnUp -=  PlayUpSound;
			uiItem.OnClick -= PlayClickSound;
			uiItem.OnRelease -= PlayReleaseSound;
		}
	}
	
	private void PlayDownSound()
	{	
		PlaySound(downButtonSound);
	}
	
	private void PlayUpSound()
	{
		PlaySound(upButtonSound);
	}
	
	private void PlayClickSound()
	{
		PlaySound(clickButtonSound);
	}
	
	private void PlayReleaseSound()
	{
		PlaySound(releaseButtonSound);
	}
	
	/// <summary>
	/// Does nothing for None or for a sound with no name, so an unset state stays silent.
	/// </summary>
	private void PlaySound(SoundNames source)
	{
		
		if(source == SoundNames.None)
		{
			return;
		}
		
		string sound = SoundData.getSoundName(source);
		if(string.IsNullOrEmpty(sound))
		{
			return;
		}
		
		AudioController.Play(sound);
	}
	
	
}
