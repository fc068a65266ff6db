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

		public float xMin { get { return m_x; } }
		public float xMax { get { return m_x + m_width; } }
		public float yMin { get { return m_y; } }
		public float yMax { get { return m_y + m_height; } }

		public override bool Equals(object other)
		{
			return other is Rect r && m_x == r.m_x && m_y == r.m_y && m_width == r.m_width && m_height == r.m_height;
		}
		public override int GetHashCode() { return HashCode.Combine(m_x, m_y, m_width, m_height); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
		}
	}
}
