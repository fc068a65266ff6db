// Stand-in for Audio Toolkit's AudioObject (Audio Toolkit add-on): one playing sound, a child of the controller.
using System;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	private AudioController controller;
	private string id;
	private float remaining;	// negative: loops until stopped (music)
	private bool playing;
	internal AudioCategory category;

	public string audioID { get { return id; } }

	public bool IsPlaying()
	{
		return playing;
	}

	public void Stop()
	{
		if (!playing)
		{
			return;
		}
		playing = false;
		gameObject.SetActive(false);
		if (controller)
		{
			controller.Ended(this);
		}
	}

	internal void Begin(AudioController controller, string audioID, AudioCategory category, float duration)
	{
		this.controller = controller;
		id = audioID;
		this.category = category;
		remaining = duration;
		playing = true;
		gameObject.name = audioID;
		gameObject.SetActive(true);
	}

	private void Update()
	{
		if (!playing || remaining < 0f)
		{
			return;
		}
		remaining -= Time.unscaledDeltaTime;
		if (remaining <= 0f)
		{
			Stop();
		}
	}
}
