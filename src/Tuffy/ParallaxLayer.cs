/*
 * A component that keeps a background layer placed relative to the camera and holds that layer's
 * child sprites and nodes. SetValues must run before the first LateUpdate, because LateUpdate
 * dereferences cameraController. Each late update moves the layer against the camera's progress
 * across its range, scaled by the layer's range.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;


namespace Tuffy
{
	public class ParallaxLayer : Component
	{
		private Vector2 layerRange;
		private GameObject cameraGameObject;
		private TuffCam cameraController;

		public float Width{
			get{return layerRange.X;}
		}

		public float Height{
			get{return layerRange.Y;}
		}

		public ParallaxLayer ()
		{

		}

		public ParallaxLayer (GameObject go) : base(go)
		{

		}

		public override void Init(GameObject go)
		{
			base.Init (go);
			gameObject.ScheduleComponent (this);
		}

		public void SetValues(Vector2 layerRange, TuffCam cameraController)
		{
			this.layerRange = layerRange;
			this.cameraController = cameraController;
			cameraGameObject = cameraController.gameObject;

			// Negative ranges are clamped to zero, which leaves the layer fixed to the camera on
			// that axis.
			this.layerRange.X = (this.layerRange.X < 0 ? 0 : this.layerRange.X);
			this.layerRange.Y = (this.layerRange.Y < 0 ? 0 : this.layerRange.Y);
		}

		private static Vector2 pointFive = new Vector2 (0.5f, 0.5f);

		public override void LateUpdate (float t)
		{
			cameraController.CameraRange ();

			// The layer is offset backwards by layerRange times the camera's progress. For
			// example, with a Width of 100 and a progress of 0.5, the layer sits 50 units left of
			// the camera position.
			gameObject.Position = -layerRange * cameraController.ProportionAcrossRange()+ cameraController.gameObject.Position;
		}

		public TuffNode AddTextureToVisualLayer(Vector2 position, Vector2 size, string texture)
		{
			ZalvoDor.MIVEFENSpriteTile sprite = ResourceManager.GetSprite (texture, 1, 1, false);
			sprite.CalcSizeInPixels ();
			// The scale is chosen so the sprite's pixel size becomes the requested size. The
			// method returns the layer's game object, not the sprite.
			sprite.Scale = size / sprite.CalcSizeInPixels ();
			sprite.CenterSprite ();
			gameObject.AddChild (sprite);
			sprite.Position = position;
			return gameObject;
		}

		public GameObject AddObjectToVisualLayer(Vector2 position, TuffNode node)
		{
			gameObject.AddChild (node);
			node.Position = position;
			return gameObject;
		}

	}
}
