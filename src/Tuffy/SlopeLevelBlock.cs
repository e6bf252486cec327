/*
 * Level block for sloped ground that reads the geometry of the SlopeCollider on the same object.
 * It provides the slope's direction, slope and normal vectors, ratios and angle, and a fixed
 * slide-speed threshold.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Tuffy
{
	public class SlopeLevelBlock : LevelBlock
	{
		SlopeCollider slopeCollider;
		
		
		public SlopeLevelBlock () {}
		public override void Init (GameObject go)
		{
			base.Init (go);
			// The SlopeCollider must already be on the object when this runs; otherwise the field
			// stays null.
			slopeCollider = go.GetComponent<SlopeCollider>();
		}
		
		public float GetColliderDirection() {
			Vector2 vectorToRightmostPoint = slopeCollider.PointTwo - slopeCollider.PointOne;
			return vectorToRightmostPoint.Y;
		}
		public Vector2 GetUnitVector(){
			Vector2 vectorToRightmostPoint = slopeCollider.PointTwo - slopeCollider.PointOne;
			return vectorToRightmostPoint.Normalize();
		}
		/// <summary>
		/// True when the horizontal motion opposes the sign of the rise, or is zero. For a slope
		/// rising from point one to point two, an incoming X of -5 returns true. On a flat slope,
		/// any nonzero X returns false.
		/// </summary>
		public bool VectorIsInSameDirectionAsPlatform(Vector2 incomingVector){
			float slopeDirection = GetColliderDirection();
			if(incomingVector.X > 0f && slopeDirection < 0f) return true;
			if(incomingVector.X < 0f && slopeDirection > 0f) return true;
			if(incomingVector.X == 0f) return true;
			return false;
		}
		
		/// <summary>
		/// The slope vector turned a quarter turn counter-clockwise and not normalised: (100, 50)
		/// becomes (-50, 100).
		/// </summary>
		public Vector2 NormalVector(){
			Vector2 slopeVector = SlopeVector();
			return new Vector2(-slopeVector.Y, slopeVector.X);
		}
		
		public Vector2 SlopeVector(){
			return slopeCollider.PointTwo - slopeCollider.PointOne;
		}
		
		/// <summary>
		/// Run over rise: (100, 50) gives 2. When the rise is zero, float division gives infinity,
		/// or NaN if the run is zero too.
		/// </summary>
		public float SlopeSlope(){
			Vector2 xyBreakDown = (slopeCollider.PointTwo - slopeCollider.PointOne);
			return xyBreakDown.X / xyBreakDown.Y;
		}
		
		public float SlopeDegree(){
			return (float)System.Math.Atan(TuffMath.Abs(SlopeSlope()));
		}
		
		public float YVelocityFromVelocity(Vector2 velocity){
			// Dividing by run over rise scales by rise over run: X velocity 200 on slope 2 gives
			// 100.
			return velocity.X / SlopeSlope();
			
		}
		
		public bool ExceedsSlideSpeed(Vector2 velocity) {
			if (velocity.Length() > 800f) {
				return true;	
			}
			return false;
		}
		
		/// <summary>
		/// This overload takes an extra argument and is not an override, so a call with only a
		/// trajectory goes to LevelBlock's version.
		/// </summary>
		public float GetFrictionCoefficient(Vector2 incomingTrajectory, TheCorgi corgi){
			return FrictionCoefficient;	
		}
		
		
	}
}
