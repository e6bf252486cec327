/*
 * Moves an enemy back and forth along one axis, accelerating toward its facing direction and
 * turning at the ends of a stretch measured from where it woke. A hit stuns it for three seconds
 * through the startDead and dead states before it flies again. Visibility depends on distance from
 * the camera and is updated even while frames are frozen.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.Physics2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Tuffy
{
	public class FlyingEnemy : Enemy
	{
		private const int LEFT  = -1;
		private const int RIGHT = 1;
		private float currentFlightDistance;
		private float flightDistance = 3.0f;
		private bool verticalFlyer;
		
		private int facing = LEFT;
		
		private float vel;
		
		private float spawnX;
		
		public bool VerticalFlyer
		{
			get
			{
				return verticalFlyer;
			}
			set
			{
				verticalFlyer = value;
			}
		}
		
		public float FlightDistance
		{
			get
			{
				return flightDistance;
			}
			set
			{
				flightDistance = value;
			}
		}
		
		public FlyingEnemy() {
		}
		
		public override void Init(GameObject go)
		{
			base.Init (go);
			
			// Only a vertical flyer uses this, comparing it with Tuffy's X to face the player.
			spawnX = go.Position.X;
		}
		
		public override void Update(float t)
		{
			
			// Shown only within 500 units vertically and 700 horizontally of the camera centre;
			// this runs before the freeze check.
			if (FMath.Abs(gameObject.Position.Y-TuffLevel.Instance.tuffCam.Camera.Center.Y) < 500 
					&& FMath.Abs(gameObject.Position.X-TuffLevel.Instance.tuffCam.Camera.Center.X) < 700)
			{
				gameObject.Visible = true;
			}
			else
			{
				gameObject.Visible = false;
			}
			
			if (FrameFreezer.Frozen())
				return;
			
			switch(enemyState)
			{
			case EnemyStates.regular:
				
				// vel changes gradually and is clamped to the walk speed in both directions. After
				// ChangeDirection the enemy therefore slows before reversing and drifts a little
				// past each end.
				vel = TuffMath.Clamp(vel + VariablesToFiddleWith.enemyAcceleration * t * facing, -VariablesToFiddleWith.enemyWalkSpeed, VariablesToFiddleWith.enemyWalkSpeed);
				
				if (!verticalFlyer)
				{
					velocity.Y = 0;
					velocity.X = vel;
				}
				else
				{
					velocity.Y = vel;
					velocity.X = 0;
				}
				
				gameObject.Translate(velocity * t);
				
				// Distance is measured from the start point: 0 is the start and flightDistance *
				// blockSize is the far end, e.g. 3 blocks at 48 units gives 144.
				currentFlightDistance += vel * t;
				
				CheckHit(t);
				
				// The check uses the facing direction, not the sign of vel, so the turn fires once
				// as the limit is crossed and not again during the drift.
				if (facing == RIGHT && currentFlightDistance > flightDistance * VariablesToFiddleWith.blockSize
					|| facing == LEFT  && currentFlightDistance < 0)
				{
					ChangeDirection();
				}
				
				if (!verticalFlyer){
					// Zero velocity counts as moving right.
					if (velocity.X >= 0)
					{
						Sprite.FlipU = true;
					}
					else
					{
						Sprite.FlipU = false;
					}
				}
				else
				{
					if (spawnX > TuffLevel.Instance.Tuffy.GetPosition.X)
					{
						Sprite.FlipU = false;
					}
					else
					{
						Sprite.FlipU = true;
					}
				}
				break;		
		
			case EnemyStates.startDead:
				
				stateTime=0;
				enemyState = EnemyStates.dead;
				
				Sprite.PlayAnimation("stunned", -1);
				
				break;
			
			case EnemyStates.dead:
				
				stateTime += t;
				// After three seconds stunned, the enemy returns to flight with the walk
				// animation.
				if (stateTime >= 3.0f)
				{
					enemyState = EnemyStates.regular;
					
					Sprite.PlayAnimation("walk", -1);
				}
				
				break;
			
			case EnemyStates.inactive:
				
				break;
			}
			
			Sprite.UpdateAnimation(t);
			
			lastPosition = gameObject.Position;
		}
		
		public override void WakeUp()
		{
			base.WakeUp();
			
			// Restarts the distance measure at the current position, so the flight stretch is
			// anchored wherever the enemy wakes.
			currentFlightDistance = 0;
		}
		
		public override void ChangeDirection()
		{
			facing *= -1;
		}
	}
}
