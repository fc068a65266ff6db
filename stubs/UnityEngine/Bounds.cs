// Stand-in for UnityEngine.Bounds (Unity engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	// Axis-aligned box kept as center and extents (half the size).
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		/// <summary>
		/// These properties are get-only in this stub, so a Bounds is set only through its
		/// constructor; in Unity center, size, extents, min and max all have setters too.
		/// </summary>
		public Vector3 center { get { return m_Center; } }
		public Vector3 size { get { return m_Extents * 2f; } }
		public Vector3 extents { get { return m_Extents; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		// Boxes touching at a face count as intersecting, like Unity.
		public bool Intersects(Bounds bounds)
		{
			Vector3 aLo = min, aHi = max, bLo = bounds.min, bHi = bounds.max;
			return aLo.x <= bHi.x && aHi.x >= bLo.x && aLo.y <= bHi.y && aHi.y >= bLo.y && aLo.z <= bHi.z && aHi.z >= bLo.z;
		}

		// Slab test; distance is where the ray enters the box (0 when it starts inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			double tNear = double.NegativeInfinity, tFar = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				double oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				double di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				double l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
				double h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (Math.Abs(di) < 1e-12)
				{
					if (oi < l || oi > h)
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				double t1 = (l - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2)
				{
					double t = t1;
					t1 = t2;
					t2 = t;
				}
				tNear = Math.Max(tNear, t1);
				tFar = Math.Min(tFar, t2);
				if (tNear > tFar)
				{
					distance = 0f;
					return false;
				}
			}
			if (tFar < 0)
			{
				distance = 0f;
				return false;
			}
			distance = (float)Math.Max(tNear, 0.0);
			return true;
		}

		public override bool Equals(object other) { return other is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents); }
		public override int GetHashCode() { return HashCode.Combine(m_Center, m_Extents); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
