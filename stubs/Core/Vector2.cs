// Stand-in for the PlayStation Mobile SDK: the 2D float vector of Sce.PlayStation.Core.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public static readonly Vector2 Zero = new Vector2(0.0f, 0.0f);
		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public Vector2(float value)
		{
			X = value;
			Y = value;
		}

		public float Length()
		{
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		public float LengthSquared()
		{
			return X * X + Y * Y;
		}

		public float Distance(Vector2 v)
		{
			return (this - v).Length();
		}

		public float DistanceSquared(Vector2 v)
		{
			return (this - v).LengthSquared();
		}

		public Vector2 Normalize()
		{
			float length = Length();
			return length == 0.0f ? this : this / length;
		}

		public Vector2 Rotate(Vector2 rotation)
		{
			return new Vector2(X * rotation.X - Y * rotation.Y, X * rotation.Y + Y * rotation.X);
		}

		public bool IsInfinity()
		{
			return float.IsInfinity(X) || float.IsInfinity(Y);
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			return a + (b - a) * t;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X + b.X, a.Y + b.Y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X - b.X, a.Y - b.Y);
		}

		public static Vector2 operator -(Vector2 v)
		{
			return new Vector2(-v.X, -v.Y);
		}

		public static Vector2 operator *(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X * b.X, a.Y * b.Y);
		}

		public static Vector2 operator *(Vector2 v, float f)
		{
			return new Vector2(v.X * f, v.Y * f);
		}

		public static Vector2 operator -(Vector2 v, float f)
		{
			return new Vector2(v.X - f, v.Y - f);
		}

		public static Vector2 operator /(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X / b.X, a.Y / b.Y);
		}

		public static Vector2 operator /(Vector2 v, float f)
		{
			return new Vector2(v.X / f, v.Y / f);
		}

		public static bool operator ==(Vector2 a, Vector2 b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Vector2 && this == (Vector2)o;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(X, Y);
		}

		public override string ToString()
		{
			return "(" + X + "," + Y + ")";
		}
	}
}
