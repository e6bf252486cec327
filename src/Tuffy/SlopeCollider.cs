/*
 * Collider for a slope between two points stored relative to the object. It keeps an axis-aligned
 * bounding rectangle around the segment up to date and answers height and angle queries in world
 * space.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class SlopeCollider : Component
	{
		Vector2 pointOne;
		public Vector2 PointOne{
			// The backing points are local offsets; the getters add the object's position, so
			// callers receive world coordinates.
			get { return gameObject.Position + pointOne; }
			set {
				pointOne = value;
				SetRectangle();	
			} 
		}
		Vector2 pointTwo;
		public Vector2 PointTwo{
			get { return gameObject.Position + pointTwo; }
			set {
				pointTwo = value;
				SetRectangle();	
			}
		}
		public Collider collider;
		
		public float Left{ 
			get { return gameObject.Position.X + Math.Min (pointOne.X, pointTwo.X); }
		}
		public float Right{
			get { return gameObject.Position.X + Math.Max (pointOne.X, pointTwo.X); }
		}
		
		public float SlopeAngle{
			get { return TuffMath.AngleThing(pointOne, pointTwo); }
		}
		
		public SlopeCollider () {}
		
		public override void Init (GameObject go)
		{
			base.Init (go);
			// The Collider is created only here, so PointOne and PointTwo must be set after Init,
			// or SetRectangle has no collider to update.
			collider = gameObject.AddComponent<Collider>();
		}
		void SetRectangle()
		{
			float xMin = Math.Min (pointOne.X, pointTwo.X);
			float xMax = Math.Max (pointOne.X, pointTwo.X);
			
			float yMin = Math.Min (pointOne.Y, pointTwo.Y);
			float yMax = Math.Max (pointOne.Y, pointTwo.Y);
			
			collider.SetBoundingRectangle(new TuffRect(xMin, xMax, yMin, yMax));
		}
		
		/// <summary>
		/// The fraction is measured from pointOne across the horizontal run. With points (0,0) and
		/// (100,50) on an object at (200,0), x = 250 gives fraction 0.5 and a result of (250, 25).
		/// </summary>
		public Vector2 PointOnSlope(float x){
			float run = pointOne.X - pointTwo.X;
			float startX = pointOne.X + gameObject.Position.X;
			float offsetY = gameObject.Position.Y;
			
			float fraction = (x - startX) / Math.Abs (run);
			float yValue = Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Lerp(pointOne.Y, pointTwo.Y, fraction) + offsetY;
			return new Vector2(x, yValue);
		}
		
		
		
	}
}
