// Stand-in for the PlayStation Mobile SDK: the Director, which runs the scenes one frame of 1/60 s at a time.
using System.Globalization;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class GL
	{
		public GraphicsContext Context;
	}

	public class Director
	{
		const float FrameTime = 1.0f / 60.0f;

		public static Director Instance;

		public readonly GL GL = new GL();
		public Scene CurrentScene { get; private set; }
		Scene pending;

		public static void Initialize(uint spriteCapacity, uint drawHelpersCapacity, GraphicsContext context)
		{
			Instance = new Director();
			Scheduler.Instance = new Scheduler();
			Instance.GL.Context = context;
			Device.ShowScene = Instance.Show;
		}

		/// <summary>
		/// manualLoop is ignored: the scene is entered at once and the call returns, which the SDK
		/// does only when manualLoop is true.
		/// </summary>
		public void RunWithScene(Scene scene, bool manualLoop)
		{
			pending = scene;
			Switch();
		}

		public void ReplaceScene(Scene scene)
		{
			pending = scene;
		}

		public void Update()
		{
			Input2.Update();
			Switch();
			Scheduler.Instance.Update(FrameTime);
			Switch();
		}

		public void PostSwap()
		{
		}

		void Switch()
		{
			while (pending != null)
			{
				Scene next = pending;
				pending = null;
				if (CurrentScene != null)
				{
					CurrentScene.OnExit();
				}
				CurrentScene = next;
				if (!(next is TransitionSolidFade))
				{
					Device.Print("[scene] " + next.GetType().Name);
				}
				next.OnEnter();
			}
		}

		void Show()
		{
			if (CurrentScene == null)
			{
				Device.Print("scene none");
				return;
			}
			Vector2 c = CurrentScene.Camera2D.Center;
			Device.Print(string.Format(CultureInfo.InvariantCulture, "scene {0}, camera centre ({1:0.##}, {2:0.##})", CurrentScene.GetType().Name, c.X, c.Y));
		}
	}
}
