/*
 * Sets up the global game: a black clear colour, a persistent object that holds touch and
 * frame-freeze services, a camera, and an empty scene. It then hands that scene to the Director
 * and fades into the splash screen. Levels build content into four layer nodes. UnloadLevel
 * empties those layers, destroys and purges every object that is not persistent, and clears the
 * level singletons so the next level starts from nothing.
 */
using System;
using System.Diagnostics;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.HighLevel.UI;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;
using Scene = Sce.PlayStation.HighLevel.GameEngine2D.Scene;

namespace Tuffy
{
	public class Game
	{
		public static Game Instance;
		public Scene Scene{get{return scene;}set{scene = value;}}
		private Scene scene;
		public GraphicsContext graphics;
		
		GameObject servicesObject;
		
		public static float frameTimeInSeconds = 1;	
		
		TuffNode background, action, tuffyLayer, foreground;
		
		int levelNum = 1;
		int numberOfLevels = 4;
		
		public uint deathCount = 0;
		
		string format = "X: {0}, Y: {1}";
		
		public MIVEFENCamera spriteCamera;
		
		public GameObject tuffy;
		public TheCorgi theCorgi;
		
		private TuffCam tuffCam;
		public TuffCam TuffCam{get{return tuffCam;}}
		
		public string currentLevelEditPath;
		
		public Vector2 cameraPosition;
		
		public static Vector2 outputVector;
		public static object AValue;
		
		public Game (GraphicsContext graphics)
		{
			// Set first, because the Director call below reads the scene through Game.Instance.
			Instance = this;

			this.graphics = graphics;
			graphics.SetClearColor(Colors.Black);
			
			servicesObject = new GameObject();
			// Persistent, so KillAllObjects in UnloadLevel skips it and the touch and freeze
			// services survive level changes.
			servicesObject.persistent = true;
			servicesObject.AddComponent<TouchManager>();
			servicesObject.AddComponent<FrameFreezer>();
			
			this.spriteCamera = new ZalvoDor.MIVEFENCamera();
			scene = new Scene();
			
			Console.WriteLine("Debug Mode Enabled");
			
			// The empty scene is run and updated once, so that CurrentScene exists before the fade
			// below uses it as its previous scene.
			Director.Instance.RunWithScene(Game.Instance.Scene,true);
			Director.Instance.Update();
			StartSplash();
		}
		
		public void StartSplash()
		{
			TransitionSolidFade transition = new TransitionSolidFade(new SplashScreen());		
			transition.PreviousScene = Director.Instance.CurrentScene;
			transition.Duration = 0.4f;
			transition.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			
			Director.Instance.ReplaceScene(transition);
		}
		
		/// <summary>
		/// Clears the scene and layers first, then marks objects dead and rebuilds the object
		/// registry without them. Destroy marks objects and CycleTheDead removes them, so the two
		/// calls must stay in this order.
		/// </summary>
		public void UnloadLevel()
		{
			
			Scene.Cleanup();
				
			Scene.RemoveAllChildren(true);

			if(background != null)
			{
				background.RemoveAllChildren(true);
				background = null;
			}
			if(action != null)
			{
				action.RemoveAllChildren(true);
				action = null;
			}
			if(tuffyLayer != null)
			{
				tuffyLayer.RemoveAllChildren(true);
				tuffyLayer = null;
			}
			if(foreground != null)
			{
				foreground.RemoveAllChildren(true);
				foreground = null;
			}
			
			GameObject.KillAllObjects();
			GameObject.CycleTheDead();
			
			TuffLevel.Instance = null;
			tuffy = null;
			theCorgi = null;
		}
		
		
		/// <summary>
		/// Needs the background node to be non-null; UnloadLevel leaves it null until a level sets
		/// it again.
		/// </summary>
		public ParallaxLayer AddVisualBackgroundLayer()
		{
			GameObject newLayerObject = new GameObject();
			
			background.AddChild(newLayerObject);
			
			return newLayerObject.AddComponent<ParallaxLayer>();
		}
		
		public ParallaxLayer AddVisualForegroundLayer()
		{
			GameObject newLayerObject = new GameObject();
			
			foreground.AddChild(newLayerObject);
			
			return newLayerObject.AddComponent<ParallaxLayer>();
		}
		
		void CreateVisualLayers()
		{
		}
		
		
		public void AddObject(GameObject obj)
		{
			action.AddChild(obj);
		}
		
		/// <summary>
		/// Registers the collider twice: as a child of the action layer, for updates and drawing,
		/// and as a platform of the current level. TuffLevel.Instance must therefore be set.
		/// </summary>
		public void AddStaticCollider(Collider col)
		{
			action.AddChild(col.gameObject);
			TuffLevel.Instance.AddPlatform(col);
		}
		
		public void DebugDraw()
		{
			
		}
	}
}
