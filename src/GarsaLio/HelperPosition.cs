/*
 * Vector and angle helpers for placing objects in the plane, plus lookups that move objects to
 * named screen anchors held by ScreenLayout. GetPointOnCircle and the two-argument angle measure
 * from +y in degrees. ContAngle uses AngleDir, the sign of a cross product projected on an up
 * vector, to turn Unity's unsigned angle into a full 0–360 value.
 */
using System;
using GarsaLio;
using UnityEngine;

namespace GarsaLio
{
	public class HelperPosition
	{
		internal const double Rad2Deg = 57.29577951308232;

		internal const double Deg2Rad = 0.017453292519943295;

		internal static Vector3 LerpByDistance(Vector3 start, Vector3 end, float percent)
		{
			return start + percent * (end - start);
		}

		/// <summary>
		/// Angle 0 points along +y and grows toward +x. For example, radius 10 at 90 degrees gives
		/// center + (10, 0, 0).
		/// </summary>
		internal static Vector3 GetPointOnCircle(Vector3 center, float radius, float ang)
		{
			return new Vector3
			{
				x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad),
				y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad),
				z = center.z
			};
		}

		internal static float AngleFromFromTwoPoints(Vector3 point1, Vector3 point2)
		{
			return Mathf.Atan2(point1.x - point2.x, point1.y - point2.y) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// Atan2 takes y first here, so 0 lies along +x. The flag chooses whether 90 is subtracted
		/// or added to shift that reference.
		/// </summary>
		internal static float AngleFromFromTwoPoints(Vector3 point1, Vector3 point2, bool flip)
		{
			float angle = Mathf.Atan2(point1.y - point2.y, point1.x - point2.x) * Mathf.Rad2Deg;
			if (flip)
			{
				return angle - 90f;
			}
			return angle + 90f;
		}

		internal static float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
		{
			float angle = Vector3.Angle(fwd, targetDir);
			// A target on the negative side of up gives the reflex angle, so 90 becomes 270. A
			// collinear target keeps the unsigned value.
			if (GarsaLio.HelperPosition.AngleDir(fwd, targetDir, upDir) == -1f)
			{
				return 360f - angle;
			}
			return angle;
		}

		internal static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
		{
			Vector3 perpendicular = Vector3.Cross(fwd, targetDir);
			float side = Vector3.Dot(perpendicular, up);
			if (side > 0f)
			{
				return 1f;
			}
			if (side < 0f)
			{
				return -1f;
			}
			return 0f;
		}

		/// <summary>
		/// Because store is passed by value, the caller's vector is unchanged. Only the return
		/// value carries the result, which keeps point.z.
		/// </summary>
		public static Vector3 RandomPoint2D(Vector3 point, float xRange, float yRange, Vector3 store)
		{
			float minX = point.x - xRange;
			float minY = point.y - yRange;
			float maxX = point.x + xRange;
			float maxY = point.y + yRange;
			float x = UnityEngine.Random.Range(minX, maxX);
			float y = UnityEngine.Random.Range(minY, maxY);
			store = point;
			store.x = x;
			store.y = y;
			return store;
		}

		public static Vector3 GlobalVector3ToLocal(Vector3 globalPosition, GameObject localParent, Vector3 store)
		{
			store = localParent.transform.InverseTransformPoint(globalPosition);
			return store;
		}

		public static void MoveToAnchor(GameObject go, Anchor anchor)
		{
			Vector3 position = go.transform.position;
			// Only x and y come from the anchor, so the object keeps its own z depth.
			position.x = ScreenLayout.Instance.anchors[anchor].transform.position.x;
			position.y = ScreenLayout.Instance.anchors[anchor].transform.position.y;
			go.transform.position = position;
		}

		public static Vector3 GetAnchorVector3(GameObject go, Anchor anchor)
		{
			Vector3 position = go.transform.position;
			position.x = ScreenLayout.Instance.anchors[anchor].transform.position.x;
			position.y = ScreenLayout.Instance.anchors[anchor].transform.position.y;
			return position;
		}

		public static Vector3 GetAnchorVector3(Anchor anchor)
		{
			return ScreenLayout.Instance.anchors[anchor].transform.position;
		}
	}
}
