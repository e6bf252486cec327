/*
 * Hosts a playable level. Each load resets the camera and stacks four TuffNode layers (background,
 * action, Tuffy, foreground) as scene children in that order. It builds a camera GameObject with a
 * TuffCam whose collider follows Camera2D, then hands all of them to a new TuffLevel. The level
 * object is never stored here; the tuffCam property and AddStaticCollider reach it through the
 * static TuffLevel.Instance, which UnloadLevel and OnExit clear. AddObject, AddStaticCollider and
 * the parallax helpers all need a loaded level, because the layer fields are null before loading
 * and after unloading.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System.Xml;

namespace Tuffy
{
	public class GameScene : Scene
	{
		/// <summary>
		/// Set by every constructor, so the newest scene wins; OnExit clears it only while it still
		/// points at itself.
		/// </summary>
		public static GameScene Instance;

        public TuffCam tuffCam
        {
            get { return TuffLevel.Instance.tuffCam; }
        }

        /// <summary>
        /// The no-argument constructor loads level 1 to match this starting value; the other
        /// constructors leave it at 1 whatever they load.
        /// </summary>
        private int levelNum = 1;

        private int numberOfLevels = 4;

        private TuffNode background;
        private TuffNode action;
        private TuffNode tuffyLayer;
        private TuffNode foreground;



		public GameScene()
		{
            Instance = this;
			Camera.SetViewFromViewport ();
            this.LoadLevel(1);
		}

        public GameScene(string levelPath)
        {
            Instance = this;
            Camera.SetViewFromViewport();
            this.LoadLevel(levelPath);
        }

        public GameScene(XmlDocument levelDoc)
        {

            Instance = this;
            Camera.SetViewFromViewport();

            this.LoadLevel(levelDoc);
        }

        /// <summary>
        /// Tears down in order: scene children, each layer's children, every GameObject, then the
        /// level singleton. Afterwards tuffCam and AddStaticCollider fail until another LoadLevel.
        /// </summary>
        public void UnloadLevel()
        {
            base.Cleanup();
            
            base.RemoveAllChildren(true);

            if (background != null)
            {
                background.RemoveAllChildren(true);
                background = null;
            }
            if (action != null)
            {
                action.RemoveAllChildren(true);
                action = null;
            }
            if (tuffyLayer != null)
            {
                tuffyLayer.RemoveAllChildren(true);
                tuffyLayer = null;
            }
            if (foreground != null)
            {
                foreground.RemoveAllChildren(true);
                foreground = null;
            }
            GameObject.KillAllObjects();
            GameObject.CycleTheDead();
            TuffLevel.Instance = null;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            ScheduleUpdate();
        }

        public override void OnExit()
        {
            base.OnExit();
            UnscheduleUpdate();
            Cleanup();
            // A GameScene built before this one exits already holds Instance, the objects and
            // TuffLevel.Instance, so only the scene that is still the Instance clears them.
            if (Instance != this)
                return;
            Instance = null;
            GameObject.KillAllObjects();
            GameObject.CycleTheDead();
            TuffLevel.Instance = null;
        }

        public void LoadLevel(string levelPath)
        {
            // Reset so a reloaded level starts with the camera at the origin rather than where the
            // previous level left it.
            this.Camera2D.Center = Vector2.Zero;
            background = new TuffNode();
            action = new TuffNode();
            tuffyLayer = new TuffNode();
            foreground = new TuffNode();
            this.AddChild(background);
            this.AddChild(action);
            this.AddChild(tuffyLayer);
            this.AddChild(foreground);

            GameObject camobj = new GameObject();

            TuffCam cam = camobj.AddComponent<TuffCam>();

            cam.ConfigureCollider(this.Camera2D);

            // Only this overload reads a path. The XmlDocument overload hands its document
            // straight to the level, and the int overload passes the number to TuffLevel instead.
            XmlDocument levelDoc = LevelData.GetLevelDoc(levelPath);

            new TuffLevel(background, action, tuffyLayer, foreground, this, cam, levelDoc);
        }

        public void LoadLevel(XmlDocument levelDoc)
        {
            this.Camera2D.Center = Vector2.Zero;
            background = new TuffNode();
            action = new TuffNode();
            tuffyLayer = new TuffNode();
            foreground = new TuffNode();
            this.AddChild(background);
            this.AddChild(action);
            this.AddChild(tuffyLayer);
            this.AddChild(foreground);

            GameObject camobj = new GameObject();

            TuffCam cam = camobj.AddComponent<TuffCam>();

            cam.ConfigureCollider(this.Camera2D);

            new TuffLevel(background, action, tuffyLayer, foreground, this, cam, levelDoc);

        }

        public void LoadLevel(int levelNum)
        {
            this.Camera2D.Center = Vector2.Zero;
            background = new TuffNode();
            action = new TuffNode();
            tuffyLayer = new TuffNode();
            foreground = new TuffNode();
            this.AddChild(background);
            this.AddChild(action);
            this.AddChild(tuffyLayer);
            this.AddChild(foreground);

            GameObject camobj = new GameObject();

            TuffCam cam = camobj.AddComponent<TuffCam>();

            cam.ConfigureCollider(this.Camera2D);

            new TuffLevel(levelNum, background, action, tuffyLayer, foreground, this, cam);

        }

        /// <summary>
        /// Returns a ParallaxLayer on a fresh object under the background layer for the caller to
        /// configure; the foreground variant below does the same under the foreground layer.
        /// </summary>
        public ParallaxLayer AddVisualBackgroundLayer()
        {
            GameObject layerObj = new GameObject();

            background.AddChild(layerObj);

            return layerObj.AddComponent<ParallaxLayer>();
        }

        public ParallaxLayer AddVisualForegroundLayer()
        {
            GameObject layerObj = new GameObject();

            foreground.AddChild(layerObj);

            return layerObj.AddComponent<ParallaxLayer>();
        }

        public void FrameUpdate()
        {
            if (Input2.GamePad0.Select.Press)
            {
                this.UnloadLevel();
                // Wraps through 0 to 3 for four levels: starting from 1, Select goes to 2, 3, 0,
                // then back to 1.
                levelNum = (levelNum + 1) % numberOfLevels;
                this.LoadLevel(levelNum);
            }
        }

        public void AddObject(GameObject obj)
        {
            action.AddChild(obj);
        }

        /// <summary>
        /// Puts the collider's object in the action layer and registers the collider as a platform
        /// with the current level.
        /// </summary>
        public void AddStaticCollider(Collider col)
        {
            action.AddChild(col.gameObject);
            TuffLevel.Instance.AddPlatform(col);
        }

	}
}
