// Stand-in for UnityEngine.Quaternion (Unity engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Euler angles in degrees, Unity's order: Z first, then X, then Y (q = qY * qX * qZ); read back in 0..360.
		public Vector3 eulerAngles
		{
			// Only a getter here; in Unity, eulerAngles can also be set, which sets the rotation
			// from the angles.
			get { return ToEuler(this); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f)
			{
				return identity;
			}
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f)
			{
				return identity;
			}
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		private static Vector3 ToEuler(Quaternion q)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n == 0f)
			{
				return Vector3.zero;
			}
			double x = q.x / n, y = q.y / n, z = q.z / n, w = q.w / n;
			// Rotation matrix entries needed for R = Ry * Rx * Rz.
			double m12 = 2 * (y * z - w * x);
			double ex, ey, ez;
			if (Math.Abs(m12) < 0.999999)
			{
				ex = Math.Asin(-m12);
				ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			}
			else
			{
				// Gimbal lock: X is +-90, fold Z into Y.
				ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
				ez = 0;
			}
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}

		private static float Wrap(double radians)
		{
			double d = radians * 180.0 / Math.PI;
			d %= 360.0;
			if (d < 0)
			{
				d += 360.0;
			}
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		public override bool Equals(object other)
		{
			return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
		}
	}
}
