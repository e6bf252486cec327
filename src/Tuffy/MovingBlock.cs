/*
 * Platform component that moves its object back and forth between two points by a fixed distance
 * per update. It carries a standing corgi along and records the resulting velocity per second.
 * SetTheStuff must run after Init, because PutInPlace moves gameObject, and before the first
 * Update, because it sets the direction, target and speed.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class MovingBlock : Skateboard
	{
		float speed;
		
		public Vector2 pointOne;
		public Vector2 pointTwo;
		
		Vector2 unitDirection;
		Vector2 targetPoint;
			
		public MovingBlock () {}
			
		public override void Init (GameObject go)
		{
			base.Init (go);
			gameObject.ScheduleComponent(this);
		}
		
		public void SetTheStuff(Vector2 pointOne, Vector2 pointTwo, float speed, float startingPlace)
		{
			this.pointOne = pointOne;
			this.pointTwo = pointTwo;
			unitDirection = (pointTwo - pointOne).Normalize();
			targetPoint = pointTwo;
			this.speed = speed;
			PutInPlace(startingPlace);
		}
		
		/// <summary>
		/// 0 places the block at pointOne, 1 at pointTwo and 0.5 at their midpoint.
		/// </summary>
		public void PutInPlace(float proportionBetweenTwo) {
			this.gameObject.Position = (pointTwo - pointOne) * proportionBetweenTwo + pointOne;
		}
	
		public override void Update(float t) {
			Vector2 oldPosition = gameObject.Position;
			
			 
			// Within one step of the target, the block snaps onto it, swaps the target and negates
			// speed. With points (0,0) and (100,0) and speed 3, it moves +3 per update until
			// within 3 of x = 100, then moves -3 back. unitDirection never changes; the sign of
			// speed sets the heading.
			if(DistanceFrom(targetPoint) <= Math.Abs(speed)) {
				this.gameObject.Position = targetPoint;
				if(targetPoint == pointOne) targetPoint = pointTwo;
				else targetPoint = pointOne;
				speed = -speed;
			} else gameObject.Translate(unitDirection * speed);
			
			if(corgi != null) {
				corgi.gameObject.Position = StandPoint();
			}
			// Displacement divided by the frame time, so a 3-unit step at t = 1/60 gives a
			// velocity of 180.
			velocity = (gameObject.Position - oldPosition) / t;
		}
		
		private float DistanceFrom(Vector2 point) {
			return gameObject.Position.Distance (point);
			
		}

		public Vector2 StandPoint () {
			// Just under the collider's top, so a carried corgi rests slightly inside the
			// platform.
			return new Vector2(0, Collider.Height()-0.1f) + gameObject.Position;
		}
		
		public override void Land (TheCorgi corgi)
		{
			base.Land (corgi);
			corgi.gameObject.Position = StandPoint();
		}
		
		public override void LeapOff (Vector2 leapTrajectory)
		{
			// Only releases the rider. It does not call the base, so leaping off a moving block
			// adds no kickback velocity.
			corgi = null;
		}
		
		public override void Leave ()
		{
			base.Leave ();
		}
	}
}
