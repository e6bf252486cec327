/*
 * Entry point and main loop. It creates the graphics context, a sprite renderer with its shader,
 * the 2D Director and the UI system, then constructs the global Game. Each loop pass handles
 * system events, updates the Director and any current UI scene, and renders. Rendering draws the
 * current 2D scene through the custom sprite renderer, draws the UI on top, and swaps buffers.
 */
using System;
using System.Diagnostics;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;

namespace Tuffy
{
	public class Tuffy : IDisposable
	{
		private long lastFrameTime = 1;
		
		private static Sce.PlayStation.Core.Graphics.GraphicsContext graphics;
		private static ZalvoDor.MIVEFENSpriteRenderer spriteRenderer;
		private static ZalvoDor.MIVEFENCamera mivefenCamera;
		
		private static Stopwatch timer;

		public Tuffy ()
		{
		
		}
		
		public void Run(string[] args)
		{
			Initialize ();
			
			timer = new Stopwatch();
			
			// Runs without end; nothing in this loop breaks out or calls Dispose.
			while(true)
			{
				timer.Start();
				Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();
				Update();
				Render();
				timer.Stop();
				timer.Reset();
			}
		}
		
		public void Dispose()
		{
			graphics.Dispose();
		}
		
		public void Initialize()
		{
			graphics = new Sce.PlayStation.Core.Graphics.GraphicsContext();
			graphics.SetClearColor(Colors.Grey50);
			
			Sce.PlayStation.Core.Graphics.ShaderProgram shaderProgram = new Sce.PlayStation.Core.Graphics.ShaderProgram(
			"/Application/_goaway/shaders/Sprite.cgx");
			shaderProgram.SetUniformBinding(0, "u_WorldMatrix");
			spriteRenderer = new ZalvoDor.MIVEFENSpriteRenderer(graphics, shaderProgram);
			
			// The Director must exist before Game is built, because the Game constructor runs its
			// scene through Director.Instance.
			Sce.PlayStation.HighLevel.GameEngine2D.Director.Initialize(1024, 1024, graphics);
			Sce.PlayStation.HighLevel.UI.UISystem.Initialize(graphics);
			
			Game.Instance = new Game(graphics);
			
			
		}
		
		
		
		public static void Update()
		{
			
			Director.Instance.Update();
			
			// UI input is updated only while a UI scene is current, using the front touches from
			// TouchManager.
			if(Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene != null)
				Sce.PlayStation.HighLevel.UI.UISystem.Update(TouchManager.GetFrontTouches());
			
		}
		
		public static void Render()
		{
			
			
			if(Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.CurrentScene != null)
				spriteRenderer.DrawScene(Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.CurrentScene);
			
			// Reads the camera of CurrentScene, which the Game constructor sets through
			// RunWithScene before the first frame.
			spriteRenderer.Render(Director.Instance.CurrentScene.Camera2D);
			if(Sce.PlayStation.HighLevel.UI.UISystem.CurrentScene != null)
				Sce.PlayStation.HighLevel.UI.UISystem.Render();
				
			// PostSwap follows the swap so the Director sees the frame as finished.
			Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.GL.Context.SwapBuffers();
			Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.PostSwap();
		}

		
	}

	
	
	static class Program
	{
		static void Main()
		{
			Tuffy tuffy = new Tuffy();
			tuffy.Run(new string[0]);
		}
	}
	
	
	

}
