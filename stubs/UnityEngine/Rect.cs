// Stand-in for UnityEngine.Rect (Unity engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	// yMin is y and yMax is y + height as given; a negative height is kept, nothing is swapped.
	public struct Rect
	{
		private float m_x;
		private float m_y;
		private float m_width;
		private float m_height;

		public Rect(float x, float y, float width, float height)
		{
			m_x = x;
			m_y = y;
			m_width = width;
			m_height = height;
		}

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		public Vector2 position { get { return new Vector2(m_x, m_y); } set { m_x = value.x; m_y = value.y; } }
		public Vector2 size { get { return new Vector2(m_width, m_height); } set { m_width = value.x; m_height = value.y; } }
		public Vector2 center { get { return new Vector2(m_x + m_width / 2f, m_y + m_height / 2f); } }

		// Setting a min moves that edge and keeps the max; setting a max keeps the min.
		public float xMin
		{
			get { return m_x; }
			set { float max = xMax; m_x = value; m_width = max - m_x; }
		}
		public float xMax
		{
			get { return m_x + m_width; }
			set { m_width = value - m_x; }
		}
		public float yMin
		{
			get { return m_y; }
			set { float max = yMax; m_y = value; m_height = max - m_y; }
		}
		public float yMax
		{
			get { return m_y + m_height; }
			set { m_height = value - m_y; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= Math.Min(xMin, xMax) && point.x < Math.Max(xMin, xMax)
				&& point.y >= Math.Min(yMin, yMax) && point.y < Math.Max(yMin, yMax);
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.m_x == b.m_x && a.m_y == b.m_y && a.m_width == b.m_width && a.m_height == b.m_height;
		}
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object other) { return other is Rect r && this == r; }
		public override int GetHashCode() { return HashCode.Combine(m_x, m_y, m_width, m_height); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
		}
	}
}
