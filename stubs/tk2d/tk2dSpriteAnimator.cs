// Stand-in for tk2dSpriteAnimator (2D Toolkit): plays sprite clips on the tk2dBaseSprite of the same object.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Raised when a clip that does not loop has shown its last frame for one frame's time.
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private tk2dSpriteAnimationClip currentClip;
	private float clipTime;
	private bool playing;
	private bool paused;
	private tk2dBaseSprite sprite;

	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return clips != null && clips.Length > 0 ? clips[0] : null; }
	}

	public tk2dBaseSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dBaseSprite>();
			}
			return sprite;
		}
	}

	// The clip last started, whether or not it still plays.
	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	// Index of the frame shown in the current clip.
	private int CurrentFrame
	{
		get
		{
			if (currentClip == null || currentClip.frames == null || currentClip.frames.Length == 0)
			{
				return 0;
			}
			int n = currentClip.frames.Length;
			int i = (int)clipTime;
			return currentClip.looping ? i % n : Math.Min(i, n - 1);
		}
	}

	// Replays the current clip from its start, or the default clip when none was played.
	public void Play()
	{
		Play(currentClip != null ? currentClip : DefaultClip);
	}

	public void Play(string name)
	{
		if (clips != null)
		{
			foreach (tk2dSpriteAnimationClip clip in clips)
			{
				if (clip != null && clip.name == name)
				{
					Play(clip);
					return;
				}
			}
		}
		Debug.LogWarning("tk2dSpriteAnimator " + gameObject.name + ": no clip named '" + name + "'");
	}

	private void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null || clip.frames == null || clip.frames.Length == 0)
		{
			Debug.LogWarning("tk2dSpriteAnimator " + gameObject.name + ": no clip with frames to play");
			return;
		}
		currentClip = clip;
		clipTime = 0f;
		playing = true;
		paused = false;
		ShowFrame(0);
	}

	// Stops on the frame shown.
	public void Stop()
	{
		playing = false;
		paused = false;
	}

	// Holds the frame shown until the next Play.
	public void Pause()
	{
		paused = true;
	}

	private void Update()
	{
		if (!playing || paused || currentClip == null)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = currentClip;
		int count = clip.frames.Length;
		clipTime += Time.deltaTime * clip.fps;
		if (!clip.looping && clipTime >= count)
		{
			clipTime = count;
			ShowFrame(count - 1);
			playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, clip);
			}
			return;
		}
		ShowFrame(CurrentFrame);
	}

	private void ShowFrame(int index)
	{
		tk2dBaseSprite target = Sprite;
		tk2dSpriteAnimationFrame frame = currentClip.frames[index];
		if (target != null && frame != null && !string.IsNullOrEmpty(frame.spriteName) && target.CurrentSprite.name != frame.spriteName)
		{
			target.SetSprite(frame.spriteName);
		}
	}
}
