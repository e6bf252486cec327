// Stand-in for the PlayStation Mobile SDK: the UI's touch events and the arguments of its widget events.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.UI
{
	public class TouchEvent
	{
		public TouchEventType Type { get; internal set; }
		public Vector2 WorldPosition { get; internal set; }
	}

	public class TouchEventCollection : List<TouchEvent>
	{
		public TouchEvent PrimaryTouchEvent
		{
			get { return this[0]; }
		}
	}

	public class TouchEventArgs : EventArgs
	{
		public TouchEventCollection TouchEvents { get; private set; }

		internal TouchEventArgs(TouchEvent touch)
		{
			TouchEvents = new TouchEventCollection { touch };
		}
	}

	/// <summary>
	/// This stub carries no values, unlike the UI library, whose arguments hold the slider's new
	/// and old value.
	/// </summary>
	public class SliderValueChangeEventArgs : EventArgs
	{
	}

	public class ListPanelItemSelectChangedEventArgs : EventArgs
	{
		public int Index { get; private set; }

		internal ListPanelItemSelectChangedEventArgs(int index)
		{
			Index = index;
		}
	}

	public class PressStateChangedEventArgs : EventArgs
	{
	}

	public class DialogEventArgs : EventArgs
	{
	}
}
