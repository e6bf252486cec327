/*
 * Gives a game object an axis-aligned rectangle in its local space and tests it against other
 * colliders in world space. Each constructor adds the collider to a shared static list before
 * setting its rectangle, and Destroy removes it, so the list holds every collider not yet
 * destroyed for the debug-draw pass. Edges relative to the object are kept in boundingRect.
 * TransformedRectangle adds the object's current position on every read, so overlap tests follow
 * movement without a separate update step.
 */
namespace Tuffy
{
	using System.Collections.Generic;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.HighLevel.GameEngine2D;

	public class Collider : Component
	{
		/// <summary>
		/// Shared by every instance: DebugDrawColliders walks it and Destroy removes from it.
		/// </summary>
		private static List<Collider> allColliders = new List<Collider>();

		/// <summary>
		/// Reused buffer for TransformedRectangle; it is reset to zeros whenever the bounding
		/// rectangle changes.
		/// </summary>
		private TuffRect transformedRectangle;

		private TuffRect boundingRect{ get; set;}

		public TuffRect BoundingRect{get{return this.boundingRect;}}

		/// <summary>
		/// Recomputed on each read: with the object at (10, 5) and local edges left 0, right 32,
		/// bottom 0, top 16, this returns left 10, right 42, bottom 5, top 21.
		/// </summary>
		public TuffRect TransformedRectangle{
			get{
				this.transformedRectangle.left = gameObject.Position.X + boundingRect.left;
				this.transformedRectangle.right = gameObject.Position.X + boundingRect.right;
				this.transformedRectangle.bottom = gameObject.Position.Y + boundingRect.bottom;
				this.transformedRectangle.top = gameObject.Position.Y + boundingRect.top;
				return this.transformedRectangle;
			}
		}
		public Collider(GameObject gameObject, float l, float r, float b, float t) : base(gameObject){
			Collider.allColliders.Add(this);
			this.InitDebugDraw();
			this.SetBoundingRectangle(new TuffRect(l,r,b,t));
		}
		public Collider(GameObject gameObject, TuffRect rect) : base(gameObject){
			Collider.allColliders.Add(this);
			this.InitDebugDraw();
			this.SetBoundingRectangle(rect);
		}
		/// <summary>
		/// Starts with a default TuffRect and does not set gameObject; callers give the real size
		/// later through SetBoundingRectangle.
		/// </summary>
		public Collider(){
			Collider.allColliders.Add(this);
			this.InitDebugDraw();
			SetBoundingRectangle(new TuffRect());
		}
		public Vector2 Size(){
			return new Vector2(this.Width(),this.Height());
		}
		public float Height(){
			return this.boundingRect.Height;
		}
		public float Width(){
			return this.boundingRect.Width;
		}
		/// <summary>
		/// Left and Right give the same world-space edges as TransformedRectangle without writing
		/// to its buffer.
		/// </summary>
		public float Left(){
			return this.gameObject.Position.X + this.boundingRect.left;
		}
		public float Right(){
			return this.gameObject.Position.X + this.boundingRect.right;
		}
		public void SetBoundingRectangle(float l, float r, float b, float t){
			SetBoundingRectangle( new TuffRect(l,r,b,t));
		}
		public void SetBoundingRectangle(TuffRect newBoundingRect){
			boundingRect = newBoundingRect;
			this.transformedRectangle = new TuffRect(0,0,0,0);
			SetDebugDrawVertices();

		}

		private TuffRect GetBoundingRectangle()
		{
			return this.boundingRect;
		}

		private void InitDebugDraw()
		{

		}
		private void SetDebugDrawVertices()
		{

		}

		private void DrawDebug(GraphicsContext graphics){

		}


		/// <summary>
		/// Both rectangles are taken in world space, so the result reflects each object's position
		/// at the moment of the call.
		/// </summary>
		public bool Overlaps(Collider otherCollider)
		{
			return otherCollider.TransformedRectangle.Intersects(this.TransformedRectangle);
		}

		/// <summary>
		/// Removing the collider after the base teardown keeps DebugDrawColliders from visiting it
		/// again.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy();
			Collider.allColliders.Remove(this);
		}

		public static void DebugDrawColliders(GraphicsContext graphics){
			for (int i = 0; i < Collider.allColliders.Count; i++) {
				Collider.allColliders [i].DrawDebug(graphics);
			}
		}
	}
}
