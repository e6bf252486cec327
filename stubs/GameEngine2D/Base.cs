// Stand-in for the PlayStation Mobile SDK: Math (tween and Lerp) and Colors of GameEngine2D.Base.
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public static class Math
	{
		public static float Linear(float t)
		{
			return t;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}

	public static class Colors
	{
		public static readonly Vector4 Black = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
		public static readonly Vector4 Grey50 = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
	}
}
