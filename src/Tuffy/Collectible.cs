/*
 * Tracks one pickup in a level through a small state machine. The constructor registers it with
 * the level's collectible list, Init gives its game object a collider and a hidden pop sprite, and
 * Update advances the state once per unfrozen frame. Collect and Reset only change the state
 * field. The visual changes happen on the following Update, which is why each start state does its
 * setup once and then moves on.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using ZalvoDor;

namespace Tuffy
{
	public class Collectible : Component
	{
		/// <summary>
		/// Not assigned here; Update and Reset use it, so it must be set before the first Update.
		/// </summary>
		public MIVEFENSpriteTile sprite;
		
		public MIVEFENSpriteTile bubbleSprite;
		
		public const float graphicWidth = 76f;
		public const float graphicHeight = 80f; 
		
		public const float bubbleGraphicWidth = 92f;
		public const float bubbleGraphicHeight = 136f;
		
		private Collider collider;
		private TuffRect collisionBox;
		
		private float collisionL = 0;
		/// <summary>
		/// Together the four edges make a 76 by 80 box from the origin, the same size as the
		/// graphic.
		/// </summary>
		private float collisionR = graphicWidth;
		private float collisionB = 0;
		private float collisionT = graphicHeight;
		
		private float bubbleTimer = 0f;
		/// <summary>
		/// Seconds the pop sprite stays visible and animating after collection; once this is passed
		/// the sprite is hidden.
		/// </summary>
		private float bubbleTime = 0.533f;
		
		private CollectibleStates collectibleState = CollectibleStates.startUncollected;
		
		private float stateTime = 0;
		
		private enum CollectibleStates
		{
			startUncollected,
			uncollected,
			startCollected,
			collected,
		}
		
		public Collider Collider {
			get {
				return collider;
			}
		}
		
		/// <summary>
		/// True in every state but uncollected, so a fresh or reset pickup counts as collected
		/// until its next Update moves it on.
		/// </summary>
		public bool Collected()
		{
			return collectibleState != CollectibleStates.uncollected;
		}
		
		public Collectible ()
		{
			// Registers in the constructor, so TuffLevel.Instance must exist before any
			// collectible is created.
			TuffLevel.Instance.Collectibles.Add(this);
		}
		
		public override void Init(GameObject go)
		{
			base.Init (go);
			
			collisionBox = new TuffRect(collisionL, collisionR, collisionB, collisionT);
			
			collider = gameObject.AddComponent<Collider>();
			collider.SetBoundingRectangle(collisionBox);
			
			
			gameObject.ScheduleComponent(this);
			
			bubbleSprite = ResourceManager.GetSprite("newsTuff/boneGet.png", 8, 1);
			
			bubbleSprite.AddAnimation("pop", new int[] {0,1,2,3,4,5,6,7,7,7}, 15);
			
			bubbleSprite.Visible = false;
			
			bubbleSprite.Quad.S = new Vector2(bubbleGraphicWidth, bubbleGraphicHeight);
			// Moves the pop sprite 34 units below its starting position, relative to the pickup's
			// object.
			bubbleSprite.Position = new Vector2(bubbleSprite.Position.X, bubbleSprite.Position.Y - 34f);
			
			gameObject.AddChild(bubbleSprite);
		}
		
		public override void Update (float t)
		{
			base.Update (t);
			
			// While frozen, neither animation advances and no state changes, so a pending
			// collection waits.
			if (FrameFreezer.Frozen())
				return;
			
			sprite.UpdateAnimation(t);
			
			switch (collectibleState)
			{
			case CollectibleStates.startUncollected:
				sprite.PlayAnimation("sparkle", -1);
				collectibleState = CollectibleStates.uncollected;
				break;
			
			case CollectibleStates.startCollected:
				stateTime = 0;
				bubbleSprite.PlayAnimation("pop", -1);
				// Resetting after starting the animation makes the pop begin from its first frame,
				// even if it ran before a Reset.
				bubbleSprite.ResetAnimation();
				bubbleTimer = 0;
				collectibleState = CollectibleStates.collected;
				
				break;
			
			case CollectibleStates.collected:
				
				stateTime += t;
				
				sprite.Visible = false;
			
				bubbleTimer += t;
				if (bubbleTimer <= bubbleTime)
				{
					bubbleSprite.UpdateAnimation(t);
					bubbleSprite.Visible = true;
				}
				else
				{
					bubbleSprite.Visible = false;
				}
				
				break;
			
			case CollectibleStates.uncollected:
				
				break;
			}

		}
		
		public void Collect()
		{
			// Only an uncollected pickup reacts, so repeated touches add at most one counter
			// component per collection.
			if (collectibleState == CollectibleStates.uncollected)
			{
				collectibleState = CollectibleStates.startCollected;
				gameObject.AddComponent<CollectibleCounter>();
			}
		}
		
		public void Reset()
		{
			sprite.Visible = true;
			// The burst is hidden, in case the reset comes while it shows; the state machine
			// restarts the sparkle.
			bubbleSprite.Visible = false;
			collectibleState = CollectibleStates.startUncollected;
		}
	}
}
