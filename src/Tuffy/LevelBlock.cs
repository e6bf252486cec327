/*
 * Component for a level tile that carries public flags, a texture name and a friction value. Of
 * its flags, only springBlock is acted on here: it drives a spring animation every frame.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Graphics;
using ZalvoDor;

namespace Tuffy
{
	public class LevelBlock : HittableObject
	{
		public bool usesLevelTileset;
		public string textureName;
		bool wallJumpable;
		
		public bool goalBlock;
		public bool activeGoal;
		
		public bool deathBlock;
		
		public bool springBlock;
		
		public bool sticker;
		public MIVEFENSpriteTile springSprite;
		
		public bool WallJumpable {
			get { return wallJumpable; }
			set { wallJumpable = value; }
		}
		
		public float FrictionCoefficient = 1f;
		
		public LevelBlock () {
			activeGoal = true;
		}
		
		public override void Init (GameObject go)
		{
			base.Init (go);
		}
		
		public override void Update (float t)
		{
			// When springBlock is true, springSprite must already be assigned. The animation
			// advances without looping and pauses while frames are frozen.
			if (springBlock && !FrameFreezer.Frozen()) {
				springSprite.UpdateNoLooping(t);	
			}
		}
		
		/// <summary>
		/// The trajectory is ignored here; subclasses can override this to make friction depend on
		/// the approach.
		/// </summary>
		public virtual float GetFrictionCoefficient(Vector2 incomingTrajectory)
		{
			return FrictionCoefficient;
		}
		
		public void Reset(){
			activeGoal = true;
		}
		
		/// <summary>
		/// Selects the "spring" animation and resets it, so Update then steps it forward without
		/// looping.
		/// </summary>
		public void Spring () {
			springSprite.PlayAnimation("spring", -1f);
			springSprite.ResetAnimation();	
		}
		
		
	}
}
