// Stand-in for tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame (2D Toolkit): a named list of sprite frames.
using System;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public string spriteName;

	public tk2dSpriteAnimationFrame()
	{
	}

	public tk2dSpriteAnimationFrame(string spriteName)
	{
		this.spriteName = spriteName;
	}
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationClip()
	{
	}

	// A clip showing the named sprites in turn.
	public tk2dSpriteAnimationClip(string name, float fps, WrapMode wrapMode, params string[] spriteNames)
	{
		this.name = name;
		this.fps = fps;
		this.wrapMode = wrapMode;
		frames = new tk2dSpriteAnimationFrame[spriteNames.Length];
		for (int i = 0; i < spriteNames.Length; i++)
		{
			frames[i] = new tk2dSpriteAnimationFrame(spriteNames[i]);
		}
	}

	public bool looping
	{
		get { return wrapMode == WrapMode.Loop; }
	}
}
