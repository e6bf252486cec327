/*
 * Declares two components whose methods do nothing; Collectible.Collect adds a CollectibleCounter
 * to the pickup's object.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace Tuffy
{
	public class Sticker : Component
	{
		
		public Sticker ()
		{
		}
	}
	
	public class CollectibleCounter : Component
	{
		
		private Label label;
		
		private float lifeTime = 0.5f;

		public CollectibleCounter ()
		{
		}
		
		public override void Init(GameObject go)
		{
		}
		
		public override void Update (float t)
		{
		}
	}

}
