// Stand-in for Audio Toolkit's AudioController, AudioCategory and AudioItem (Audio Toolkit add-on).
// Sounds are silent placeholders: each plays for its item's duration (unscaled time, so pausing the game
// with Time.timeScale = 0 doesn't hold them) and prints "Sound: <id>" / "Music: <id>" when it starts audibly.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public AudioItem[] AudioItems;
}

[Serializable]
public class AudioItem
{
	public string Name;
	public float duration = 1f;	// seconds a sound plays; music loops instead
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public AudioCategory[] AudioCategories;
	public bool PlayWithZeroVolume;	// play (silently) in a category at volume 0 instead of returning null
	private readonly List<AudioObject> audioObjects = new List<AudioObject>();
	private AudioObject music;

	public static AudioObject Play(string audioID)
	{
		AudioController controller = Controller(audioID);
		return controller == null ? null : controller.StartAudio(audioID, false);
	}

	// Stops the current music and starts this one in its place; it loops until stopped or replaced.
	public static AudioObject PlayMusic(string audioID)
	{
		AudioController controller = Controller(audioID);
		return controller == null ? null : controller.StartAudio(audioID, true);
	}

	public static AudioObject GetCurrentMusic()
	{
		AudioController controller = Instance;
		if (controller == null || !controller.music || !controller.music.IsPlaying())
		{
			return null;
		}
		return controller.music;
	}

	// Stops every playing sound (or music) with that ID; true if there was one.
	public static bool Stop(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null)
		{
			return false;
		}
		bool any = false;
		foreach (AudioObject audio in controller.audioObjects.ToArray())
		{
			if (audio && audio.IsPlaying() && audio.audioID == audioID)
			{
				audio.Stop();
				any = true;
			}
		}
		return any;
	}

	// Volume 0 stops the category's playing sounds; its music keeps its place as the current music, muted, and is
	// heard again (without a new "Music:" line) when the volume goes back above 0.
	public static void SetCategoryVolume(string name, float volume)
	{
		AudioController controller = Instance;
		AudioCategory category = controller == null ? null : controller.FindCategory(name);
		if (category == null)
		{
			Debug.LogWarning("Audio category not found: " + name);
			return;
		}
		category.Volume = volume;
		if (volume > 0f)
		{
			return;
		}
		foreach (AudioObject audio in controller.audioObjects.ToArray())
		{
			if (audio && audio.IsPlaying() && audio.category == category && audio != controller.music)
			{
				audio.Stop();
			}
		}
	}

	private static AudioController Controller(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null)
		{
			Debug.LogWarning("No AudioController to play " + audioID);
		}
		return controller;
	}

	private AudioObject StartAudio(string audioID, bool isMusic)
	{
		AudioItem item = null;
		AudioCategory category = null;
		foreach (AudioCategory c in AudioCategories ?? new AudioCategory[0])
		{
			foreach (AudioItem i in c.AudioItems ?? new AudioItem[0])
			{
				if (item == null && i.Name == audioID)
				{
					item = i;
					category = c;
				}
			}
		}
		if (item == null)
		{
			Debug.LogWarning("Audio ID not found: " + audioID);
			return null;
		}
		bool audible = category.Volume > 0f;
		if (!audible && !PlayWithZeroVolume)
		{
			return null;
		}
		if (isMusic && music && music.IsPlaying())
		{
			music.Stop();
		}
		AudioObject audio = FreeAudioObject();
		audio.Begin(this, audioID, category, isMusic ? -1f : item.duration);
		if (isMusic)
		{
			music = audio;
		}
		if (audible)
		{
			Debug.Log((isMusic ? "Music: " : "Sound: ") + audioID);
		}
		return audio;
	}

	// A finished AudioObject child is reused; otherwise a new one is made under the controller.
	private AudioObject FreeAudioObject()
	{
		audioObjects.RemoveAll(a => !a);
		foreach (AudioObject a in audioObjects)
		{
			if (!a.IsPlaying())
			{
				return a;
			}
		}
		GameObject go = new GameObject("AudioObject");
		go.transform.parent = transform;
		AudioObject created = go.AddComponent<AudioObject>();
		audioObjects.Add(created);
		return created;
	}

	private AudioCategory FindCategory(string name)
	{
		foreach (AudioCategory c in AudioCategories ?? new AudioCategory[0])
		{
			if (c.Name == name)
			{
				return c;
			}
		}
		return null;
	}

	internal void Ended(AudioObject audio)
	{
		if (audio == music)
		{
			music = null;
		}
	}
}
