// Stand-in for GoKit's AbstractGoTween and GoTween (GoKit tween library): one running tween.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTween
{
	public float timeScale { get; set; }
	public object target { get; protected set; }
	public float duration { get; protected set; }
	public float delay { get; protected set; }
	public int iterations { get; protected set; }
	public GoLoopType loopType { get; protected set; }
	public GoEaseType easeType { get; protected set; }
	public GoUpdateType updateType { get; protected set; }
	public bool isComplete { get; protected set; }	// all iterations done, final values set
	internal bool removed;	// finished, killed or dropped: no longer in Go._tweens

	// Moves the tween on by already time-scaled seconds; true once every iteration has finished.
	internal abstract bool Advance(float deltaTime);

	internal abstract void RunOnComplete();

	// A Unity object target that has been destroyed.
	internal bool TargetGone()
	{
		UnityEngine.Object unityObject = target as UnityEngine.Object;
		return unityObject is not null && !unityObject;
	}
}

public class GoTween : AbstractGoTween
{
	private const float Epsilon = 1e-5f;
	private readonly List<AbstractTweenProperty> properties;
	private readonly Action<AbstractGoTween> onCompleteHandler;
	private float delayLeft;
	private float elapsed;
	private bool started;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = Math.Max(0f, duration);
		delay = config.delay;
		delayLeft = config.delay;
		iterations = config.iterations;
		timeScale = config.timeScale;
		loopType = config.loopType;
		easeType = config.easeType;
		updateType = config.updateType;
		onCompleteHandler = config.onCompleteHandler;
		properties = new List<AbstractTweenProperty>(config.tweenProperties);
	}

	internal override bool Advance(float deltaTime)
	{
		if (isComplete)
		{
			return true;
		}
		if (delayLeft > 0f)
		{
			delayLeft -= deltaTime;
			if (delayLeft > 0f)
			{
				return false;
			}
			deltaTime = -delayLeft;
			delayLeft = 0f;
		}
		if (!started)
		{
			started = true;
			foreach (AbstractTweenProperty p in properties)
			{
				p.Prepare(target);
			}
		}
		elapsed += deltaTime;
		int count = iterations == 0 ? 1 : iterations;
		if (count > 0 && elapsed >= duration * count - Epsilon)
		{
			ApplyAt(count - 1, 1f);
			isComplete = true;
			return true;
		}
		if (duration <= 0f)
		{
			ApplyAt(0, 1f);
			return false;
		}
		int iteration = (int)(elapsed / duration);
		ApplyAt(iteration, elapsed / duration - iteration);
		return false;
	}

	internal override void RunOnComplete()
	{
		if (onCompleteHandler != null)
		{
			onCompleteHandler(this);
		}
	}

	// PingPong runs the odd iterations backwards.
	private void ApplyAt(int iteration, float fraction)
	{
		bool backwards = loopType == GoLoopType.PingPong && iteration % 2 == 1;
		float eased = Ease(easeType, backwards ? 1f - fraction : fraction);
		foreach (AbstractTweenProperty p in properties)
		{
			p.Apply(eased);
		}
	}

	/// <summary>
	/// This stub eases only Linear, QuadIn, QuadOut, QuadInOut and BounceOut, while GoKit offers
	/// many more curves, such as sine, cubic, elastic and back.
	/// </summary>
	internal static float Ease(GoEaseType type, float t)
	{
		t = Math.Clamp(t, 0f, 1f);
		switch (type)
		{
			case GoEaseType.QuadIn:
				return t * t;
			case GoEaseType.QuadOut:
				return t * (2f - t);
			case GoEaseType.QuadInOut:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case GoEaseType.BounceOut:
				if (t < 1f / 2.75f)
				{
					return 7.5625f * t * t;
				}
				if (t < 2f / 2.75f)
				{
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if (t < 2.5f / 2.75f)
				{
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t;
		}
	}
}
