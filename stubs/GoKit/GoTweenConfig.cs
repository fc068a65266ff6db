// Stand-in for GoKit's GoTweenConfig (GoKit tween library): what a tween animates and how.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	public float delay;
	public int iterations = 1;	// -1 repeats forever
	public float timeScale = 1f;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	public GoEaseType easeType = GoEaseType.Linear;
	public GoUpdateType updateType = GoUpdateType.Update;
	public Action<AbstractGoTween> onCompleteHandler;
	internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new PositionTweenProperty(endValue, isRelative, false));
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new PositionTweenProperty(endValue, isRelative, true));
	}

	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false)
	{
		return addTweenProperty(new PositionPathTweenProperty(path, isRelative));
	}

	public GoTweenConfig scale(float endValue, bool isRelative = false)
	{
		return scale(new Vector3(endValue, endValue, endValue), isRelative);
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformVectorProperty(TransformChannel.LocalScale, endValue, isRelative));
	}

	// World euler angles, interpolated as plain numbers (so 0 to 720 turns twice).
	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformVectorProperty(TransformChannel.Euler, endValue, isRelative));
	}

	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformVectorProperty(TransformChannel.Euler, endValue, isRelative));
	}

	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformVectorProperty(TransformChannel.LocalEuler, endValue, isRelative));
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		// The shakeType argument is ignored here, so only the position (or local position) is
		// shaken; in GoKit the GoShakeType picks whether position, scale or euler angles shake.
		return addTweenProperty(new ShakeTweenProperty(shakeMagnitude, frameMod, useLocalProperties));
	}

	// The target is any object with a Color property or field of that name.
	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return addTweenProperty(new ColorTweenProperty(propertyName, endValue, isRelative));
	}

	public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
	{
		if (tweenProp != null)
		{
			tweenProperties.Add(tweenProp);
		}
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType setUpdateType)
	{
		updateType = setUpdateType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler += onComplete;
		return this;
	}
}
