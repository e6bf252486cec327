// Stand-in for the PlayStation Mobile SDK: the UI widget tree, with layout in screen pixels (Y down) and touch hit testing.
using System;
using System.Collections.Generic;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Widget
	{
		internal Widget Parent;
		internal readonly List<Widget> Children = new List<Widget>();

		public string Name { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public PivotType PivotType { get; set; }
		/// <summary>
		/// This stub only stores the anchors and never moves or resizes the widget by them, unlike
		/// the UI library, which applies them when the parent resizes.
		/// </summary>
		public Anchors Anchors { get; set; }
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public float Alpha { get; set; } = 1;

		public event EventHandler<TouchEventArgs> TouchEventReceived;

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public void AddChildLast(Widget child)
		{
			if (child.Parent != null)
			{
				child.Parent.RemoveChild(child);
			}
			child.Parent = this;
			Children.Add(child);
		}

		public void RemoveChild(Widget child)
		{
			if (Children.Remove(child))
			{
				child.Parent = null;
			}
		}

		// The top-left corner in the parent's space: X, Y is where the pivot sits.
		internal float Left
		{
			get { return X - Width * ((int)PivotType % 3) / 2f; }
		}

		internal float Top
		{
			get { return Y - Height * ((int)PivotType / 3); }
		}

		internal float ScreenLeft
		{
			get { return Left + (Parent == null ? 0 : Parent.ScreenLeft); }
		}

		internal virtual bool TakesTouches
		{
			get { return TouchEventReceived != null; }
		}

		internal virtual bool Clips
		{
			get { return false; }
		}

		internal virtual string Line
		{
			get { return null; }
		}

		// The topmost visible, enabled widget that takes touches at (x, y), given in the parent's space.
		internal Widget HitTest(float x, float y)
		{
			if (!Visible || !Enabled)
			{
				return null;
			}
			x -= Left;
			y -= Top;
			bool inside = x >= 0 && y >= 0 && x < Width && y < Height;
			if (inside || !Clips)
			{
				for (int i = Children.Count - 1; i >= 0; i--)
				{
					Widget hit = Children[i].HitTest(x, y);
					if (hit != null)
					{
						return hit;
					}
				}
			}
			return inside && TakesTouches ? this : null;
		}

		internal void Receive(TouchEvent touch, bool tapped)
		{
			TouchEventArgs args = new TouchEventArgs(touch);
			if (TouchEventReceived != null)
			{
				TouchEventReceived(this, args);
			}
			OnTouch(args, tapped);
		}

		internal virtual void OnTouch(TouchEventArgs args, bool tapped)
		{
		}

		internal static string LineOf(string kind, string text)
		{
			return string.IsNullOrEmpty(text) ? null : kind + " " + text;
		}

		internal void PrintTexts()
		{
			foreach (Widget child in Children.ToArray())
			{
				if (!child.Visible)
				{
					continue;
				}
				if (child.Line != null)
				{
					Device.Print(child.Line);
				}
				child.PrintTexts();
			}
		}
	}
}
