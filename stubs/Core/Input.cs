// Stand-in for the PlayStation Mobile SDK: touch and game pad types of Sce.PlayStation.Core.Input.
using System;
using System.Collections.Generic;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.Core.Input
{
	public enum TouchStatus
	{
		None,
		Down,
		Up,
		Move
	}

	public struct TouchData
	{
		public float X;
		public float Y;
		public TouchStatus Status;
	}

	public static class Touch
	{
		/// <summary>
		/// deviceIndex is ignored, unlike the SDK, which reads the touch device it names; each call
		/// returns a new copy of the scripted touches.
		/// </summary>
		public static List<TouchData> GetData(int deviceIndex)
		{
			return new List<TouchData>(Device.Touches);
		}
	}

	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0,
		Up = 1 << 1,
		Right = 1 << 2,
		Down = 1 << 3,
		Square = 1 << 4,
		Cross = 1 << 5,
		Circle = 1 << 6,
		Triangle = 1 << 7,
		L = 1 << 8,
		R = 1 << 9,
		Start = 1 << 10,
		Select = 1 << 11
	}
}
