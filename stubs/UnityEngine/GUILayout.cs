// Stand-in for UnityEngine.GUILayout and GUILayoutOption (Unity engine immediate-mode GUI).
using System;

namespace UnityEngine
{
	// Nothing is laid out, so an option keeps nothing.
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	// Nothing is drawn; a slider answers its value, or the one the player/tests queued (used once).
	public static class GUILayout
	{
		public static float? nextSliderValue;

		static GUILayout()
		{
			Engine.OnReset += () => nextSliderValue = null;
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			if (nextSliderValue.HasValue)
			{
				value = nextSliderValue.Value;
				nextSliderValue = null;
			}
			float lo = Math.Min(leftValue, rightValue), hi = Math.Max(leftValue, rightValue);
			return Mathf.Clamp(value, lo, hi);
		}
	}
}
