/*
 * Rideable Enemy-derived component: its horizontal speed decays over time, it rebounds when it
 * changes direction, and it is pushed backward when its rider leaps off.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class Skateboard : Enemy
	{
		/// <summary>
		/// Each construction overwrites this, including for subclasses such as MovingBlock, so it
		/// refers to the most recently constructed one.
		/// </summary>
		public static Skateboard Instance;
		
		public Skateboard () {
			Instance = this;
		}
		public override void Init (GameObject go)
		{
			base.Init (go);
			gameObject.ScheduleComponent(this);
		}
		
		public void SetSize(Vector2 size) {
			collisionL = -size.X / 2f;
			collisionR = size.X / 2f;
			collisionT = size.Y;
			collisionB = 0;
			CollisionSet();
		}
		
		public override void ChangeDirection ()
		{
			velocity.X *= -Constants.SkateboardReboundCoefficient;
		}

		public override void Update (float t)
		{
			base.Update (t);
			// Frame-rate independent decay: with rate 0.5, two frames of 0.5 s each multiply the
			// speed by √0.5 twice, which is 0.5 overall, the same as one full second.
			velocity.X *= (float) Math.Pow(Constants.SkateboardSlowdownRate, t);
		}
		
	
		
		public override void Land (TheCorgi corgi)
		{
			base.Land (corgi);
		}
		
		public override void LeapOff(Vector2 leapTrajectory) {
			base.LeapOff(leapTrajectory);
			
			velocity += leapTrajectory * -Constants.SkateboardKickoffCoefficient;
		}
		
		public override void Leave ()
		{
			base.Leave ();
		}
		
	}
}
