/*
 * Keeps the global sound on/off switch, persisted with ES2 under a fixed key, and mirrors it onto
 * the AudioController category volumes and every registered sound icon. Start restores the saved
 * choice, defaulting to on when none is stored. SetSound routes through SoundON or SoundOFF before
 * saving the resulting SOUND flag. MusicOff and MusicOn change music volume without touching the
 * switch.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;

	private string savePath;

	public static bool SOUND;

	private static System.Collections.Generic.List<tk2dBaseSprite> soundIcons = new System.Collections.Generic.List<tk2dBaseSprite>();

	public static SoundManager Instance
	{
		get
		{
			if (SoundManager._instance == null)
			{
				SoundManager._instance = InstanceFactory<SoundManager>.getInstance(SoundManager._instance, "SoundManager");
			}
			return SoundManager._instance;
		}
	}

	public void Start()
	{
		this.savePath = "bunnybonkerprefs?tag=sound";
		bool soundOn;
		if (ES2.Exists(this.savePath))
		{
			soundOn = ES2.Load<bool>(this.savePath);
		}
		else
		{
			soundOn = true;
		}
		// Saves the loaded value back, so with no stored value this writes true.
		this.SetSound(soundOn, true);
	}

	public void ToggleSound()
	{
		this.SetSound(!SoundManager.SOUND, true);
	}

	public void SetSound(bool sound, bool save = true)
	{
		if (sound)
		{
			this.SoundON();
		}
		else
		{
			this.SoundOFF();
		}
		if (save)
		{
			ES2.Save(SoundManager.SOUND, this.savePath);
		}
	}

	/// <summary>
	/// Icons go into a static list so later toggles can update them, and this icon immediately
	/// shows the current state. A sprite already in the list is not added again.
	/// </summary>
	internal static void RegisterSoundIcon(tk2dBaseSprite sprite)
	{
		if (!SoundManager.soundIcons.Contains(sprite))
		{
			SoundManager.soundIcons.Add(sprite);
		}
		if (SoundManager.SOUND)
		{
			sprite.SetSprite("icon_sound_on");
		}
		else
		{
			sprite.SetSprite("icon_sound_off");
		}
	}

	public void SoundOFF()
	{
		SoundManager.SOUND = false;
		AudioController.SetCategoryVolume("Music", 0f);
		AudioController.SetCategoryVolume("SoundFx", 0f);
		foreach (tk2dBaseSprite icon in SoundManager.soundIcons)
		{
			if (icon != null)
			{
				icon.SetSprite("icon_sound_off");
			}
		}
	}

	public void SoundON()
	{
		SoundManager.SOUND = true;
		// While the game is paused, only effects are restored and music stays muted.
		if (!GarsaLio.GameStatic.IsPaused())
		{
			AudioController.SetCategoryVolume("Music", 1f);
		}
		AudioController.SetCategoryVolume("SoundFx", 1f);
		foreach (tk2dBaseSprite icon in SoundManager.soundIcons)
		{
			if (icon != null)
			{
				icon.SetSprite("icon_sound_on");
			}
		}
	}

	public void MusicOff()
	{
		AudioController.SetCategoryVolume("Music", 0f);
	}

	public void MusicOn()
	{
		if (SoundManager.SOUND)
		{
			AudioController.SetCategoryVolume("Music", 1f);
		}
	}
}
