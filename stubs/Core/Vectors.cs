// Stand-in for the PlayStation Mobile SDK: Vector2i, Vector3 and Vector4 of Sce.PlayStation.Core.
namespace Sce.PlayStation.Core
{
	public struct Vector2i
	{
		public int X;
		public int Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// Unlike the SDK's Vector3, this one has only its fields: no constructor and no operators.
	/// </summary>
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public float R
		{
			get { return X; }
			set { X = value; }
		}

		public float G
		{
			get { return Y; }
			set { Y = value; }
		}

		public float B
		{
			get { return Z; }
			set { Z = value; }
		}

		public float A
		{
			get { return W; }
			set { W = value; }
		}
	}
}
