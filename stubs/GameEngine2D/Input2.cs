// Stand-in for the PlayStation Mobile SDK: Input2 of GameEngine2D.Base, button and touch edges computed once a frame from the device.
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public static class Input2
	{
		public class ButtonState
		{
			public bool Down;
			public bool Press;
			public bool Release;

			internal void Set(bool held)
			{
				Press = held && !Down;
				Release = !held && Down;
				Down = held;
			}
		}

		public class TouchState : ButtonState
		{
			internal Vector2 Pos;
		}

		public class GamePadState
		{
			public readonly ButtonState Left = new ButtonState(), Up = new ButtonState(), Right = new ButtonState(), Down = new ButtonState();
			public readonly ButtonState Square = new ButtonState(), Cross = new ButtonState(), Circle = new ButtonState(), Triangle = new ButtonState();
			public readonly ButtonState L = new ButtonState(), R = new ButtonState(), Start = new ButtonState(), Select = new ButtonState();
			public Vector2 Dpad;
		}

		public static readonly GamePadState GamePad0 = new GamePadState();
		public static readonly TouchState Touch00 = new TouchState();

		internal static void Update()
		{
			// Unlike the SDK, which reads the game pad hardware, buttons come from the scripted
			// Device state; Touch00 takes only the first touch, and an Up touch counts as
			// released.
			GamePadButtons b = Device.Buttons;
			GamePadState p = GamePad0;
			p.Left.Set((b & GamePadButtons.Left) != 0);
			p.Up.Set((b & GamePadButtons.Up) != 0);
			p.Right.Set((b & GamePadButtons.Right) != 0);
			p.Down.Set((b & GamePadButtons.Down) != 0);
			p.Square.Set((b & GamePadButtons.Square) != 0);
			p.Cross.Set((b & GamePadButtons.Cross) != 0);
			p.Circle.Set((b & GamePadButtons.Circle) != 0);
			p.Triangle.Set((b & GamePadButtons.Triangle) != 0);
			p.L.Set((b & GamePadButtons.L) != 0);
			p.R.Set((b & GamePadButtons.R) != 0);
			p.Start.Set((b & GamePadButtons.Start) != 0);
			p.Select.Set((b & GamePadButtons.Select) != 0);
			p.Dpad = new Vector2((p.Right.Down ? 1 : 0) - (p.Left.Down ? 1 : 0), (p.Up.Down ? 1 : 0) - (p.Down.Down ? 1 : 0));
			bool held = false;
			foreach (TouchData t in Device.Touches)
			{
				Touch00.Pos = new Vector2(t.X, t.Y);
				held = t.Status == TouchStatus.Down || t.Status == TouchStatus.Move;
				break;
			}
			Touch00.Set(held);
		}
	}
}
