// Stand-in for MathUtils (LeanTween): easing maths.
using System;

public static class MathUtils
{
	// Ease-in/ease-out of t in [0, 1]: speeds up evenly until k1, moves at constant speed to k2, slows down evenly
	// to a stop at 1 (0 <= k1 <= k2 <= 1). Returns the distance covered, 0 at t = 0 and 1 at t = 1.
	// k1 = 0 and k2 = 1 give t itself.
	public static float Ease(float t, float k1, float k2)
	{
		t = Math.Max(0f, Math.Min(1f, t));
		float speed = 2f / (1f + k2 - k1);
		if (t < k1)
		{
			return speed * t * t / (2f * k1);
		}
		if (t <= k2)
		{
			return speed * (t - k1 / 2f);
		}
		// Slowing down: what is left to cover shrinks with the square of the time left.
		float left = 1f - t;
		return 1f - speed * left * left / (2f * (1f - k2));
	}
}
