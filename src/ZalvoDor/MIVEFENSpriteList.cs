/*
 * A SpriteList subclass that MIVEFENSpriteRenderer.DrawNode recognises, so its children are drawn
 * with the list's TextureInfo.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;

namespace ZalvoDor
{
	public class MIVEFENSpriteList : SpriteList
	{
		public MIVEFENSpriteList (TextureInfo info) : base (info)
		{

		}
	}
}
