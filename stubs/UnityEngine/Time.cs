// Stand-in for UnityEngine.Time (Unity engine).
using System;

namespace UnityEngine
{
	// Each frame is 1/60 s of real time; game time is that times timeScale. The fixed step is 0.02 s of game time.
	public static class Time
	{
		internal const double FrameSeconds = 1.0 / 60.0;

		internal static double timeExact;        // scaled game time
		internal static double fixedTimeExact;   // game time of the last fixed step
		internal static double fixedAccumulator;
		internal static bool inFixedStep;
		private static float scale = 1f;
		private static float delta = (float)FrameSeconds;
		private static float unscaledDelta = (float)FrameSeconds;
		private const float FixedDelta = 0.02f;

		// Inside FixedUpdate these answer the fixed step, like Unity.
		public static float time { get { return (float)(inFixedStep ? fixedTimeExact : timeExact); } }
		public static float deltaTime { get { return inFixedStep ? FixedDelta : delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime
		{
			get { return FixedDelta; }
		}

		// Starts a frame: advances game time by the frame step times timeScale.
		internal static void BeginFrame()
		{
			unscaledDelta = (float)FrameSeconds;
			double scaled = FrameSeconds * scale;
			delta = (float)scaled;
			timeExact += scaled;
			fixedAccumulator += scaled;
		}

		// True (and advances the fixed clock) while another fixed step is due this frame.
		internal static bool NextFixedStep()
		{
			double step = Math.Round((double)FixedDelta, 7);
			if (fixedAccumulator + 1e-9 < step)
			{
				return false;
			}
			fixedAccumulator -= step;
			fixedTimeExact += step;
			return true;
		}

		internal static void Reset()
		{
			timeExact = 0;
			fixedTimeExact = 0;
			fixedAccumulator = 0;
			inFixedStep = false;
			scale = 1f;
			delta = (float)FrameSeconds;
			unscaledDelta = (float)FrameSeconds;
		}
	}
}
