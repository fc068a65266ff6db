// Stand-in for UnityEngine.Gizmos (Unity engine).
using System;

namespace UnityEngine
{
	// Editor drawing: each call prints what it would draw, in the current color.
	public static class Gizmos
	{
		private static Color current = Color.white;

		static Gizmos()
		{
			Engine.OnReset += () => current = Color.white;
		}

		public static Color color
		{
			set { current = value; }
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			Debug.Log("Gizmo cube at " + center + " size " + size + " color " + current);
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Debug.Log("Gizmo line from " + from + " to " + to + " color " + current);
		}

		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
			Debug.Log("Gizmo icon " + name + " at " + center);
		}
	}
}
