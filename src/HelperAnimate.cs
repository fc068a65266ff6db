/*
 * Tween and time-scale helpers built on the Go tweening library. A single component instance,
 * created on demand by InstanceFactory, runs the coroutines that hide objects after their exit
 * tweens; the static methods need no instance. Entrance tweens set a start pose and activate the
 * object before tweening, while exit tweens pair a tween with a WaitAndDeactivate delay.
 * SetTweenTimeScale keeps the shared time scale, every running tween, gravity and spawned bodies'
 * velocities in step.
 */
using System.Collections;
using System.Collections.Generic;
using GarsaLio;
using UnityEngine;
using BunnyBonker;

public class HelperAnimate : MonoBehaviour
{
	private static HelperAnimate _instance;

	private Vector3 scaleSmall = new Vector3(0.1f, 0.1f, 0.1f);

	private Vector3 scaleBig = new Vector3(1f, 1f, 1f);

	public static HelperAnimate Instance
	{
		get
		{
			if (HelperAnimate._instance == null)
			{
				HelperAnimate._instance = InstanceFactory<HelperAnimate>.getInstance(HelperAnimate._instance, "~AnimationHelper");
			}
			return HelperAnimate._instance;
		}
	}

	/// <summary>
	/// Maps animation enums to clip names. Any unlisted value falls back to the bird flap clip.
	/// </summary>
	internal static string GetAnimationName(AnimNames anim)
	{
		switch (anim)
		{
		case AnimNames.BombIgnited:
			return "BombIgnited";
		case AnimNames.BirdFlap:
			return "BirdFlap";
		case AnimNames.PigFly:
			return "PigFly";
		case AnimNames.Rocket:
			return "PayloadRocket";
		case AnimNames.PlasmaBall:
			return "PayloadPlasma";
		default:
			return "BirdFlap";
		}
	}

	internal static void SetTweenTimeScale(float timeScale, GoTween ignoreTween = null)
	{
		GarsaLio.GameStatic.SetTimeScale(timeScale);
		foreach (AbstractGoTween tween in Go._tweens)
		{
			tween.timeScale = timeScale;
		}
		// Gravity follows the time scale, so 0.5 gives -250 on y.
		UnityEngine.Physics.gravity = new Vector3(0f, -500f * timeScale, 0f);
		Spawnable[] spawned = Spawner.GetSpawned().ToArray();
		for (int i = 0; i < spawned.Length; i++)
		{
			Spawnable spawnable = spawned[i];
			// Kinematic bodies and objects without a rigidbody are skipped, so only
			// velocity-driven bodies are rescaled.
			if (spawnable.gameObject.rigidbody != null && !spawnable.gameObject.rigidbody.isKinematic)
			{
				float velocityScale;
				// Slowing down scales velocity by new/previous, for example 0.5/1 gives 0.5, and an
				// unchanged scale keeps it. Speeding up applies only half of that ratio, so going
				// from 0.5 to 1 gives 1, not 2.
				if (timeScale <= GarsaLio.GameStatic.GetPreviousTimeScale())
				{
					velocityScale = timeScale / GarsaLio.GameStatic.GetPreviousTimeScale();
				}
				else
				{
					velocityScale = timeScale / GarsaLio.GameStatic.GetPreviousTimeScale() / 2f;
				}
				spawnable.gameObject.rigidbody.velocity *= velocityScale;
				spawnable.gameObject.rigidbody.angularVelocity *= velocityScale;
			}
		}
	}

	internal void FlipScore()
	{
	}

	internal static void AnimBounceUp(GameObject go, float scale, float height = 80f)
	{
		// Height scales with the caller's scale and duration scales with height, so scale 0.5
		// gives a 40 unit rise over 0.175 seconds.
		height *= scale;
		// Older tweens on the transform are killed first, so a repeated bounce starts from the
		// current position and does not compete with an earlier one.
		Go.killAllTweensWithTarget(go.transform);
		float duration = 0.35f * (height / 80f);
		GoTweenConfig goTweenConfig = new GoTweenConfig().localPosition(new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + height, go.transform.localPosition.z), false);
		goTweenConfig.easeType = GoEaseType.QuadOut;
		Go.to(go.transform, duration, goTweenConfig);
	}

	internal static void AnimShocked(GameObject go, float scale, float rangeX = 15f, float rangeY = 15f, float duration = 0.5f, int steps = 1)
	{
		// Unlike AnimBounceUp, this does not kill existing tweens, so the shake can run alongside
		// another tween.
		GoTweenConfig goTweenConfig = new GoTweenConfig().shake(new Vector3(rangeX * scale, rangeY * scale, 0f), GoShakeType.Position, steps, true);
		goTweenConfig.easeType = GoEaseType.Linear;
		Go.to(go.transform, duration, goTweenConfig);
	}

	internal void DropDown(GameObject go)
	{
		// Starts half a base screen height above the screen top and bounces down to local y 0 over
		// one second.
		this.DropYlocal(go, ScreenLayout.GetScreenTop() + ScreenLayout.baseHeight / 2f, 0f, 1f, GoEaseType.BounceOut);
	}

	internal void DropDown(GameObject go, float startY)
	{
		this.DropYlocal(go, startY, 0f, 1f, GoEaseType.BounceOut);
	}

	internal void DropYlocal(GameObject go, float startY, float endY, float duration, GoEaseType easeType = GoEaseType.BounceOut)
	{
		Vector3 localPosition = go.transform.localPosition;
		// The start height is set before activation, so the object appears there and not at its
		// old spot.
		localPosition.y = startY;
		go.transform.localPosition = localPosition;
		go.SetActive(true);
		GoTweenConfig goTweenConfig = new GoTweenConfig().localPosition(new Vector3(go.transform.localPosition.x, endY, go.transform.localPosition.z), false);
		goTweenConfig.easeType = easeType;
		Go.to(go.transform, duration, goTweenConfig);
	}

	internal void MoveUp(GameObject go)
	{
		this.MoveUp(go, ScreenLayout.GetScreenTop() + ScreenLayout.baseHeight / 2f, 0.5f, true);
	}

	internal void MoveUp(GameObject go, float endY, float duration, bool autoDeactivate = true)
	{
		// x is set to 0 together with the new y, so the object also centres horizontally while
		// rising.
		GoTweenConfig goTweenConfig = new GoTweenConfig().localPosition(new Vector3(0f, endY, go.transform.localPosition.z), false);
		goTweenConfig.easeType = GoEaseType.QuadOut;
		Go.to(go.transform, duration, goTweenConfig);
		if (autoDeactivate)
		{
			// The wait is a fixed one second, independent of the tween duration passed in.
			base.StartCoroutine(this.WaitAndDeactivate(go, 1f));
		}
	}

	internal void MoveIn(GameObject go)
	{
		Vector3 localPosition = go.transform.localPosition;
		// Entry starts 700 units to the left and slides to the local origin. MoveOut mirrors this
		// by leaving 700 units to the right.
		localPosition.x = -700f;
		go.transform.localPosition = localPosition;
		go.SetActive(true);
		GoTweenConfig goTweenConfig = new GoTweenConfig().localPosition(new Vector3(0f, 0f, go.transform.localPosition.z), false);
		goTweenConfig.easeType = GoEaseType.QuadOut;
		Go.to(go.transform, 0.5f, goTweenConfig);
	}

	internal void MoveOut(GameObject go)
	{
		GoTweenConfig goTweenConfig = new GoTweenConfig().localPosition(new Vector3(700f, 0f, go.transform.localPosition.z), false);
		goTweenConfig.easeType = GoEaseType.QuadIn;
		Go.to(go.transform, 0.5f, goTweenConfig);
		// The hide delay matches the 0.5 second tween, so the object is deactivated as it reaches
		// its off-screen spot.
		base.StartCoroutine(this.WaitAndDeactivate(go, 0.5f));
	}

	internal void ScaleIn(GameObject go)
	{
		// Starts at one tenth size and bounces to full scale. ScaleOut mirrors this by shrinking
		// back and hiding after its 0.3 second tween.
		go.transform.localScale = this.scaleSmall;
		go.SetActive(true);
		GoTweenConfig goTweenConfig = new GoTweenConfig().scale(this.scaleBig, false);
		goTweenConfig.easeType = GoEaseType.BounceOut;
		Go.to(go.transform, 0.5f, goTweenConfig);
	}

	internal void ScaleOut(GameObject go)
	{
		GoTweenConfig goTweenConfig = new GoTweenConfig().scale(this.scaleSmall, false);
		goTweenConfig.easeType = GoEaseType.QuadIn;
		Go.to(go.transform, 0.3f, goTweenConfig);
		base.StartCoroutine(this.WaitAndDeactivate(go, 0.3f));
	}

	/// <summary>
	/// Runs as a coroutine on this component, so the object is only hidden if the component is
	/// still running when the delay ends.
	/// </summary>
	protected IEnumerator WaitAndDeactivate(GameObject go, float duration)
	{
		yield return new WaitForSeconds(duration);
		go.SetActive(false);
		yield break;
	}
}
