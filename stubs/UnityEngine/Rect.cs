// Stand-in for Unity's engine (UnityEngine): Rect, by its corner, width and height.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Contains takes in the edges at x and y but not those at x + width and y + height.
	/// </summary>
	public struct Rect : IEquatable<Rect>
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public bool Equals(Rect other)
		{
			return x == other.x && y == other.y && width == other.width && height == other.height;
		}

		public override bool Equals(object other)
		{
			return other is Rect && Equals((Rect)other);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, width, height);
		}
	}
}
