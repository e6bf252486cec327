// Stand-in for the PlayStation Mobile SDK: Matrix4 (column vectors) and FMath of Sce.PlayStation.Core.
using System;

namespace Sce.PlayStation.Core
{
	public struct Matrix4
	{
		public Vector4 ColumnX;
		public Vector4 ColumnY;
		public Vector4 ColumnZ;
		public Vector4 ColumnW;

		public Matrix4(Vector4 x, Vector4 y, Vector4 z, Vector4 w)
		{
			ColumnX = x;
			ColumnY = y;
			ColumnZ = z;
			ColumnW = w;
		}

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 m;
			Ortho(left, right, bottom, top, near, far, out m);
			return m;
		}

		public static void Ortho(float left, float right, float bottom, float top, float near, float far, out Matrix4 result)
		{
			result = new Matrix4(
				new Vector4(2.0f / (right - left), 0, 0, 0),
				new Vector4(0, 2.0f / (top - bottom), 0, 0),
				new Vector4(0, 0, -2.0f / (far - near), 0),
				new Vector4(-(right + left) / (right - left), -(top + bottom) / (top - bottom), -(far + near) / (far - near), 1));
		}
	}

	public static class FMath
	{
		public static float Abs(float x)
		{
			return Math.Abs(x);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}
}
