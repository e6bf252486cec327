// Stand-in for the PlayStation Mobile SDK: Camera2D and Bounds2 of GameEngine2D.Base (world Y up).
using Sce.PlayStation.Core;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}

		public Vector2 Size
		{
			get { return Max - Min; }
		}

		public Vector2 Center
		{
			get { return (Min + Max) * 0.5f; }
		}
	}

	public class Camera2D
	{
		public Vector2 Center;
		Vector2 half;

		public Camera2D()
		{
			SetViewFromViewport();
		}

		public void SetViewFromViewport()
		{
			half = new Vector2(Device.ScreenWidth, Device.ScreenHeight) * 0.5f;
			Center = half;
		}

		public void SetViewFromWidthAndCenter(float width, Vector2 center)
		{
			half = new Vector2(width, width * Device.ScreenHeight / Device.ScreenWidth) * 0.5f;
			Center = center;
		}

		public Bounds2 CalcBounds()
		{
			return new Bounds2(Center - half, Center + half);
		}

		public Vector2 X()
		{
			return new Vector2(half.X, 0.0f);
		}

		public Vector2 Y()
		{
			return new Vector2(0.0f, half.Y);
		}

		/// <summary>
		/// Both arguments are ignored and the current position of the single touch is always used,
		/// while the SDK picks the touch by index and can give its previous position.
		/// </summary>
		public Vector2 GetTouchPos(int index, bool prev)
		{
			Vector2 touch = Input2.Touch00.Pos;
			return Center + new Vector2(touch.X * 2.0f * half.X, -touch.Y * 2.0f * half.Y);
		}
	}
}
