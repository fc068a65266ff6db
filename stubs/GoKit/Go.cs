// Stand-in for GoKit's Go (GoKit tween library): starts tweens and advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	public static List<AbstractGoTween> _tweens = new List<AbstractGoTween>();
	private static Go instance;

	static Go()
	{
		Engine.OnReset += () =>
		{
			_tweens.Clear();
			instance = null;
		};
	}

	// Starts a tween on the target: a Transform, or any object with the named Color member for colorProp.
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (target == null || config == null)
		{
			Debug.LogWarning("Go.to: no target or config");
			return null;
		}
		foreach (AbstractTweenProperty p in config.tweenProperties)
		{
			if (!p.IsValidTarget(target))
			{
				Debug.LogWarning("Go.to: " + p.GetType().Name + " cannot animate " + target);
				return null;
			}
		}
		GoTween tween = new GoTween(target, duration, config);
		_tweens.Add(tween);
		if (!instance)
		{
			GameObject holder = new GameObject("GoKit");
			instance = holder.AddComponent<Go>();
			DontDestroyOnLoad(holder);
		}
		return tween;
	}

	// Removes every tween on the target where it stands, without completing it.
	public static void killAllTweensWithTarget(object target)
	{
		for (int i = _tweens.Count - 1; i >= 0; i--)
		{
			if (ReferenceEquals(_tweens[i].target, target))
			{
				_tweens[i].removed = true;
				_tweens.RemoveAt(i);
			}
		}
	}

	private void Update()
	{
		if (this == instance)
		{
			Advance(GoUpdateType.Update, Time.deltaTime);
		}
	}

	private void FixedUpdate()
	{
		if (this == instance)
		{
			Advance(GoUpdateType.FixedUpdate, Time.fixedDeltaTime);
		}
	}

	// A snapshot, since onComplete handlers start and kill tweens while this runs.
	private static void Advance(GoUpdateType updateType, float deltaTime)
	{
		AbstractGoTween[] running = _tweens.ToArray();
		foreach (AbstractGoTween tween in running)
		{
			if (tween.removed || tween.updateType != updateType)
			{
				continue;
			}
			if (tween.TargetGone())
			{
				Remove(tween);
				continue;
			}
			if (tween.Advance(deltaTime * tween.timeScale))
			{
				Remove(tween);
				// As in Unity, a handler's exception is logged and the other tweens go on.
				try
				{
					tween.RunOnComplete();
				}
				catch (Exception e)
				{
					Engine.LogException(e);
				}
			}
		}
	}

	private static void Remove(AbstractGoTween tween)
	{
		tween.removed = true;
		_tweens.Remove(tween);
	}
}
