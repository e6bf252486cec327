/*
 * Declares an empty panel type; its constructor adds no children, size or handlers.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.Physics2D;

namespace Tuffy
{
	public class ObjectPlacementPanel : Panel
	{

		public ObjectPlacementPanel ()
		{
		}
	}
}
