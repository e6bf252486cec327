/*
 * Moves a Camera2D to follow the player each frame and controls which static level geometry is
 * visible. Update, unless frames are frozen, picks a vertical anchor from landings, fall speed and
 * fixed world bands, and a horizontal lock from grid zones. It then eases the camera toward these,
 * clamps it to the outer bounds and moves its own game object onto the camera centre. LateUpdate
 * uses the visible-area collider on that object to hide last frame's overlapping geometry and show
 * this frame's. ConfigureCollider must be called for the visibility pass to run.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Tuffy
{
	public class TuffCam : Component
	{
		TuffNode target;
		Vector2 targetPositionLastFrame;
		
		float highJumpDistanceFromStart = 400.0f;
		Vector2 cameraVelocity = new Vector2( 10.0f, 2.0f );
		
		Camera2D camera;
		/// <summary>
		/// Setting the camera also moves this object onto its centre, so a collider added later
		/// starts aligned with the view.
		/// </summary>
		public Camera2D Camera {
			get { return camera; }
			set {
				camera = value;
				gameObject.Position = camera.Center;
			}
		}
		/// <summary>
		/// Records the target's position at once, so the setter needs a non-null node.
		/// </summary>
		public TuffNode Target {
			get { return target; }
			set {
				target = value;
				targetPositionLastFrame = target.Position;	
			}
		}
		
		bool cameraMoving;
		Vector2 totalOffset = new Vector2(400.0f, 100.0f);
		float cameraFacing = 1.0f;
		
		private float timeToGetThere = 0.5f;
		private float cameraMoveSpeed = 800.0f;
		
		Vector2 standardOffset;
		/// <summary>
		/// Setting this also fills the offset that LerpCamera aims for.
		/// </summary>
		public Vector2 StandardOffset {
			get { return standardOffset; }
			set {
				standardOffset = value;
				offsetHolder = value;
			}
		}
		Vector2 offsetHolder;
		public Vector2 fallingOffset;
		private Vector2 Offset {
			get { return offsetHolder; }
		}
		
		public enum FollowState{
			Standing,
			JumpStart,
			ShortHopFollow,
			ShortHopWaitForLand,
			LongJumpFollow,
			LongJumpDescend,
			LongJumpRecover,
		}
		FollowState followState;
		
		/// <summary>
		/// Holds the lead the camera keeps relative to the target on the X axis while X is
		/// unlocked.
		/// </summary>
		Vector2 currentOffset;
		Vector2 targetOffset;
		
		
		Vector2 jumpStartPosition;
		Vector2 cameraStartPosition;
		
		/// <summary>
		/// Largest camera-to-target gap that RestrictToInnerBounds allows, per axis.
		/// </summary>
		Vector2 maximumDistanceFromCenter = new Vector2 (200, 200);
		Vector2 velocityToOffsetCoefficients = new Vector2 (1f/12f, 1f/36f);
		
		public TheCorgi corgi;
		public bool hasReachedTarget;
		TuffRect outerBounds;
		TuffRect innerBounds;
		
		float proportionDistance =0;
		/// <summary>
		/// Vertical anchor the camera eases toward; yOffset holds the extra lead added while
		/// falling unlocked.
		/// </summary>
		float yLockValue = 0;
		bool yLocked = true;
		float yOffset = 0;
		
		float xLockValue = 0;
		bool xLocked =false;
		
		/// <summary>
		/// Reused every LateUpdate to remember which objects were shown, so they can be hidden next
		/// time.
		/// </summary>
		public List<Collider> visibleColliders;
		public Collider visibleAreaCollider;
		
		public TuffCam ()
		{
		}

		public TuffCam (GameObject go) : base (go)
		{
		}

		public override void Init (GameObject go)
		{
			base.Init (go);
			visibleColliders = new List<Collider>();
		}
		
		/// <summary>
		/// The rectangle is centred on this object and sized to the view at the time of the call.
		/// Later zoom changes do not resize it.
		/// </summary>
		public void ConfigureCollider(Camera2D cam)
		{
			camera = cam;
			visibleAreaCollider = gameObject.AddComponent<Collider>();
			Bounds2 bounds = camera.CalcBounds();
			visibleAreaCollider.SetBoundingRectangle(
				new TuffRect(-bounds.Size.X / 2, bounds.Size.X / 2, 
							 -bounds.Size.Y / 2, bounds.Size.Y / 2));
			
		}
		
		
		public override void Update (float t)
		{
			//Sleeping frames are the worst.
			if (FrameFreezer.Frozen()) return;
			// corgi, target and camera must all be set before the first update, or these
			// reads throw.
			
			if(corgi.OnGround){
				// On the ground, the anchor is re-set when the target is more than 70 above the
				// camera centre, has dropped below the anchor, or the lock was released in the
				// air. Any leftover fall lead is folded in once and then cleared.
				if(target.Position.Y - camera.Center.Y > 70f || Target.Position.Y < yLockValue || !yLocked) {
					yLockValue = Target.Position.Y;
					yLockValue += yOffset;
					yOffset = 0;
				}
				yLocked = true;
			} else if(FMath.Abs(Target.Position.Y - Camera.Center.Y) > 200f) {
				yLocked = false;
				
			}
			// Lead proportional to velocity, approached by 3% per frame: at velocity (600, 0) the
			// aim is (100, 0), and from zero the lead first moves to 3.
			Vector2 newOffset = (corgi.Velocity) / 6f;
			currentOffset = Vector2.Lerp(currentOffset, newOffset, 0.03f);
			
			if(!yLocked) {
				yLockValue = target.Position.Y;
				if(corgi.Velocity.Y < 0) {
					// Falling leads the anchor downward in proportion to fall speed: at -1000 with
					// the shown settings, 150 below the target.
					yOffset = corgi.Velocity.Y * (VariablesToFiddleWith.cameraFallOffset / VariablesToFiddleWith.playerMaxFallSpeed);
					yLockValue += yOffset;
				} else yOffset = 0;
			}
			
			// Fixed world bands that force a vertical anchor. The bands do not overlap, so at most
			// one applies. Many span 528 units, 11 times the 48-unit blockSize, and anchor 120
			// above their lower edge: Y 4000 lies in 3696 to 4224 and locks at 3816. Exact
			// boundary values match no band.
			if(corgi.GetPosition.Y > 3696 && corgi.GetPosition.Y < 4224  ) {
				yLocked = true;
				yLockValue = 3816;
			}
			
			if(corgi.GetPosition.Y > 4224 && corgi.GetPosition.Y <  4752) {
				yLocked = true;
				yLockValue = 4344;
			}
			
			if(corgi.GetPosition.Y > 4752 && corgi.GetPosition.Y <  5280) {
				yLocked = true;
				yLockValue = 4872;
			}
			if(corgi.GetPosition.Y > 13296 && corgi.GetPosition.Y <  13616) {
				yLocked = true;
				yLockValue = 13416;
			} //lift
			
			if(corgi.GetPosition.Y > 17856 && corgi.GetPosition.Y < 18332 ) {
				yLocked = true;
				yLockValue = 17976;
			}
			
			if(corgi.GetPosition.Y > 18336 && corgi.GetPosition.Y < 18816 ) {
				yLocked = true;
				yLockValue = 18456;
			}
			
			if(corgi.GetPosition.Y > 5280 && corgi.GetPosition.Y < 5480 + 72 ) {
				yLocked = true;
				yLockValue = 5400;
			}
			
			if(corgi.GetPosition.Y > 5808 && corgi.GetPosition.Y <  6336 &&
			  corgi.GetPosition.X > 3888 && corgi.GetPosition.X < 4752 ) {
				yLocked = true;
				yLockValue = 5808 + 120;
			}
			
			if(corgi.GetPosition.Y > 6336 && corgi.GetPosition.Y < 6864 &&
			  corgi.GetPosition.X > 3888 && corgi.GetPosition.X < 4752 ) {
				yLocked = true;
				yLockValue = 6336 + 120;
			}
			
			if(corgi.GetPosition.Y > 6864 && corgi.GetPosition.Y < 7392 &&
			  corgi.GetPosition.X > 3888 && corgi.GetPosition.X < 4752 ) {
				yLocked = true;
				yLockValue = 6864 + 120;
			}
			
			if(corgi.GetPosition.Y > 7392 && corgi.GetPosition.Y < 7920 ) {
				yLocked = true;
				yLockValue = 7392 + 120;
			}
			
			if(corgi.GetPosition.Y > 7968 && corgi.GetPosition.Y < 8208 ) {
				yLocked = true;
				yLockValue = 8040;
			}

			float blockSize = VariablesToFiddleWith.blockSize;
			// X lock zones repeat every 20 tiles of blockSize units, centring on tile 10 of each; only
			// the first matching zone applies.
			if(corgi.GetPosition.X > 1 * blockSize && corgi.GetPosition.X < 19 * blockSize &&
			   corgi.GetPosition.Y > 110 * blockSize && corgi.GetPosition.Y < 165 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize;
			} else if(corgi.GetPosition.X > 21 * blockSize && corgi.GetPosition.X < 39 * blockSize &&
			   corgi.GetPosition.Y > 110 * blockSize && corgi.GetPosition.Y < 165 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize + blockSize * 20;
			} else if(corgi.GetPosition.X > 41 * blockSize && corgi.GetPosition.X < 59 * blockSize &&
			   corgi.GetPosition.Y > 110 * blockSize && corgi.GetPosition.Y < 165 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize + blockSize * 20 * 2;
			} else if(corgi.GetPosition.X > 61 * blockSize && corgi.GetPosition.X < 79 * blockSize &&
			   corgi.GetPosition.Y > 110 * blockSize && corgi.GetPosition.Y < 165 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize + blockSize * 20 * 3;
			} else if(corgi.GetPosition.X > 81 * blockSize && corgi.GetPosition.X < 99 * blockSize &&
			   corgi.GetPosition.Y > 110 * blockSize && corgi.GetPosition.Y < 165 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize + blockSize * 20 * 4;
			} else if(corgi.GetPosition.X > 81 * blockSize && corgi.GetPosition.X < 99 * blockSize &&
			   corgi.GetPosition.Y > 277 * blockSize && corgi.GetPosition.Y < 372 * blockSize
			   ) {
				xLocked = true;
				xLockValue = 10 * blockSize + blockSize * 20 * 4;
			} else {
				xLocked = false;
				
			}
			// Overrides every zone and lock chosen above while the corgi is at the ending.
			if(corgi.atEnding) {
				xLocked = true;
				yLocked = true;
				xLockValue = 4250;	
				yLockValue = 18462;
			}
			
			//Set the position of the camera to where it should be (the sum of lots of stuff)
			
			float newX;
			// Unlocked X snaps directly to target plus lead; locked X eases 20% of the way per
			// frame.
			if(!xLocked)
				 newX = Target.Position.X + currentOffset.X;
			else newX = FMath.Lerp (camera.Center.X, xLockValue, 0.2f);
				
			// The 15 is added after each 10% ease, so with no clamping the camera settles where
			// 0.1 × (anchor − centre) + 15 = 0, which is 150 above the anchor.
			float newY = FMath.Lerp (camera.Center.Y, yLockValue, 0.1f);
			camera.Center = new Vector2(newX,newY + 15);
			
			newOffset.X = TuffMath.Sign(corgi.Velocity.X) * totalOffset.X;
			newOffset.Y = TuffMath.Sign(corgi.Velocity.Y) * totalOffset.Y;

			currentOffset = TuffMath.MoveTowards (currentOffset, newOffset, cameraMoveSpeed * t);
			
			if (target != null) {
				
				// Clamping runs after the camera has moved, so the bounds win over every lock and
				// lead.
				RestrictToOuterBounds();
				
				targetPositionLastFrame = target.Position;
				// The lead is reset to the camera's real offset after clamping, so next frame's
				// easing starts from where the camera actually is.
				currentOffset = camera.Center - target.Position;
			}
			// Keeps the visible-area collider, a component on this object, aligned with the view
			// for LateUpdate.
			gameObject.Position = camera.Center;
		}
		
		/// <summary>
		/// Hide-then-show leaves visible only the objects overlapping the view now; objects never
		/// found by the query keep whatever visibility they had.
		/// </summary>
		public override void LateUpdate (float t)
		{
			if(visibleAreaCollider == null) return;
			
			foreach(Collider c in visibleColliders) {
				c.gameObject.Visible = false;
			}
			visibleColliders.Clear();
			
			TuffLevel.Instance.staticGeometry.ColliderOverlaps(visibleAreaCollider, ref visibleColliders);
			
			foreach(Collider c in visibleColliders) {
				c.gameObject.Visible = true;
			}
		}
			
		public void LerpCamera( float t )
		{
			// Moves a fraction 2t of the remaining gap toward target plus offset: at t = 1/60 that
			// is one thirtieth.
			camera.Center = Vector2.Lerp( camera.Center, target.Position + Offset, 2.0f * t );
		}
		
		
		public void SetBounds(TuffRect bounds) {
			outerBounds = bounds;
		}
		public void SetInnerBounds(TuffRect innerBounds) {
			this.innerBounds = innerBounds;	
		}
		
		/// <summary>
		/// Compares the camera centre, not oldPosition, with the target. Camera X 1000 and target X
		/// 700 give a gap of 300, over the 200 limit, so X becomes 900.
		/// </summary>
		public Vector2 RestrictToInnerBounds(Vector2 oldPosition) {
			Vector2 newPosition = oldPosition;
			
			float relativeX = camera.Center.X - target.Position.X;
			float relativeY = camera.Center.Y - target.Position.Y;
			
			// Constrains target to a maximum value from the center View.
			if(TuffMath.Abs(relativeX) > maximumDistanceFromCenter.X) {
				newPosition.X = target.Position.X + TuffMath.Sign(relativeX) * maximumDistanceFromCenter.X;
			}
			
			if(TuffMath.Abs(relativeY) > maximumDistanceFromCenter.Y) {
				newPosition.Y = target.Position.Y + TuffMath.Sign(relativeY) * maximumDistanceFromCenter.Y;
			}
			
			return newPosition;
		}
		
		public void RestrictToOuterBounds() {
			bool shouldChangePosition = false;
			// Bounds for the camera.
			Bounds2 screenBounds = camera.CalcBounds();
			Vector2 newCenter = camera.Center;
			Vector2 screenSize = screenBounds.Max - screenBounds.Min;
			
			// On each axis, a view larger than the bounds is centred on them; otherwise the
			// overhanging edge is pushed back inside. With left bound 0, view width 960 and centre
			// X 400, the left edge is -80, so the centre moves to 480.
			if (screenSize.X > outerBounds.Width) {
				newCenter.X = outerBounds.center.X;
				shouldChangePosition = true;
			}					
			else if (screenBounds.Min.X < outerBounds.left) {
				newCenter.X = camera.Center.X + (outerBounds.left - screenBounds.Min.X);
				shouldChangePosition = true;
			}
			else if (screenBounds.Max.X > outerBounds.right) {
				newCenter.X = camera.Center.X - (screenBounds.Max.X - outerBounds.right);
				shouldChangePosition = true;
			}
			
			if (screenSize.Y > outerBounds.Height) {
				newCenter.Y = outerBounds.center.Y;			
				shouldChangePosition = true;
			}					
			else if (screenBounds.Min.Y < outerBounds.bottom) {
				newCenter.Y = camera.Center.Y + (outerBounds.bottom - screenBounds.Min.Y);
				shouldChangePosition = true;
			}
			else if (screenBounds.Max.Y > outerBounds.top) {
				newCenter.Y = camera.Center.Y - (screenBounds.Max.Y - outerBounds.top);
				shouldChangePosition = true;
			}
			
			if (shouldChangePosition) {
				camera.Center = newCenter;
			}
			
		}
		
		/// <summary>
		/// Applies the same rules as RestrictToOuterBounds to a proposed centre, using the current
		/// view size, and returns the result without moving the camera.
		/// </summary>
		public Vector2 BoundCenter(Vector2 targetCenter) {
			Bounds2 screenBounds = camera.CalcBounds();
			Vector2 newTargetCenter = targetCenter;
			Vector2 oldCameraCenter = camera.Center;
			
			Vector2 resultSize = screenBounds.Max - screenBounds.Min;
			
			if (resultSize.X > outerBounds.Width) {
				newTargetCenter.X = outerBounds.center.X;
			}
			else {
				float leftEdge = screenBounds.Min.X - oldCameraCenter.X + targetCenter.X;
				float rightEdge = screenBounds.Max.X - oldCameraCenter.X + targetCenter.X;
				
				if (leftEdge < outerBounds.left) {
					newTargetCenter.X = targetCenter.X + (outerBounds.left - leftEdge);
				}
				else if (rightEdge > outerBounds.right) {
					newTargetCenter.X = targetCenter.X + (outerBounds.right - rightEdge);
				}
			}
			
			if (resultSize.Y > outerBounds.Height) {
				newTargetCenter.Y = outerBounds.center.Y;			
			}
			else {
				float bottomEdge = screenBounds.Min.Y - oldCameraCenter.Y + targetCenter.Y;
				float topEdge = screenBounds.Max.Y - oldCameraCenter.Y + targetCenter.Y;
				
				if (bottomEdge < outerBounds.bottom) {
					newTargetCenter.Y = targetCenter.Y + (outerBounds.bottom - bottomEdge);
				}
				else if (topEdge > outerBounds.top) {
					newTargetCenter.Y = targetCenter.Y + (outerBounds.top - topEdge);
				}
			}
			
			return newTargetCenter;
		}
		
		public void StartJump(Vector2 jumpVector)
		{
		}
		
		public void EndJump ()
		{
		}
		
		public bool IsFalling() {
			// Falling means airborne with downward, negative Y velocity.
			return (!corgi.OnGround && corgi.Velocity.Y < 0);
		}
		
		private Vector2 PositionRelativeToCamera(Vector2 position) {
			return position - camera.Center;
		}
		
		private Vector2 LastPositionRelativeToCamera() {
			return PositionRelativeToCamera(targetPositionLastFrame);
		}
		
		private Vector2 CurrentPositionRelativeToCamera() {
			return PositionRelativeToCamera(target.Position);
		}
		
		public Bounds2 CameraRange(){
			// Valid camera centres: the outer bounds shrunk by half the view on each side. If the
			// view exceeds the bounds, Min ends up beyond Max.
			Vector2 camSize = camera.CalcBounds().Size;
			float left = outerBounds.left + (camSize.X) / 2f;
			float right = outerBounds.right - (camSize.X) / 2f;
			float top = outerBounds.top - (camSize.Y) / 2f;
			float bottom = outerBounds.bottom + (camSize.Y) / 2f;
			
			return new Bounds2(new Vector2(left, bottom), new Vector2 (right, top));
		}
		
		public Vector2 ProportionAcrossRange () {
			Bounds2 rangeOfMotion = CameraRange();
			// 0 at the range's minimum and 1 at its maximum: range X 480 to 1520 with position
			// 1000 gives 0.5. A zero-size range gives NaN or infinity, which becomes 0.
			Vector2 relativePosition = (gameObject.Position - rangeOfMotion.Min) / (rangeOfMotion.Size);
			if (float.IsNaN(relativePosition.X) || float.IsInfinity (relativePosition.X))
				relativePosition.X = 0;
			if (float.IsNaN(relativePosition.Y) || float.IsInfinity (relativePosition.Y))
				relativePosition.Y = 0;
			return relativePosition;
		}
		public void SetCenter(Vector2 newCenter) {
			// Update sets the centre again on its next unfrozen frame.
			camera.Center = newCenter;
		}
		
	}
}
