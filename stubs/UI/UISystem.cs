// Stand-in for the PlayStation Mobile SDK: the UI scene and the UI system, which routes the frame's touches to the widget tree.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Scene
	{
		public Widget RootWidget { get; private set; }
		public string Title { get; set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }
		public Transition Transition { get; set; }

		public event EventHandler Showing;
		public event EventHandler Shown;

		public Scene()
		{
			RootWidget = new Widget();
			RootWidget.SetSize(Device.ScreenWidth, Device.ScreenHeight);
		}

		internal string Name
		{
			get { return string.IsNullOrEmpty(Title) ? GetType().Name : Title; }
		}

		internal void Show()
		{
			if (Showing != null)
			{
				Showing(this, EventArgs.Empty);
			}
			if (Shown != null)
			{
				Shown(this, EventArgs.Empty);
			}
		}
	}

	public static class UISystem
	{
		static Widget pressed;

		public static Scene CurrentScene { get; private set; }

		/// <summary>
		/// The graphics context is ignored in this stub.
		/// </summary>
		public static void Initialize(GraphicsContext graphics)
		{
			CurrentScene = null;
			pressed = null;
			Device.ShowUI = PrintScene;
		}

		/// <summary>
		/// This stub switches at once and ignores the scene's Transition, unlike the UI library,
		/// which plays it.
		/// </summary>
		public static void SetScene(Scene scene)
		{
			CurrentScene = scene;
			pressed = null;
			if (scene != null)
			{
				Device.Print("[ui] " + scene.Name);
				scene.Show();
			}
		}

		// Each touch goes to the topmost widget under it; an Up over the widget that had the Down is a tap.
		public static void Update(List<TouchData> touches)
		{
			foreach (TouchData touch in touches.ToArray())
			{
				if (CurrentScene == null)
				{
					return;
				}
				TouchEventType type;
				switch (touch.Status)
				{
				case TouchStatus.Down:
					type = TouchEventType.Down;
					break;
				case TouchStatus.Move:
					type = TouchEventType.Move;
					break;
				case TouchStatus.Up:
					type = TouchEventType.Up;
					break;
				default:
					continue;
				}
				float x = (touch.X + 0.5f) * Device.ScreenWidth;
				float y = (touch.Y + 0.5f) * Device.ScreenHeight;
				Widget target = CurrentScene.RootWidget.HitTest(x, y);
				bool tapped = type == TouchEventType.Up && target != null && target == pressed;
				if (type != TouchEventType.Move)
				{
					pressed = type == TouchEventType.Down ? target : null;
				}
				if (target != null)
				{
					target.Receive(new TouchEvent { Type = type, WorldPosition = new Vector2(x, y) }, tapped);
				}
			}
		}

		/// <summary>
		/// Draws nothing in this stub, unlike the UI library.
		/// </summary>
		public static void Render()
		{
		}

		static void PrintScene()
		{
			if (CurrentScene == null)
			{
				Device.Print("ui none");
				return;
			}
			Device.Print("ui " + CurrentScene.Name);
			CurrentScene.RootWidget.PrintTexts();
		}
	}
}
