/*
 * A PhysicsScene subclass that adds no state or behaviour. Its constructor does nothing beyond the
 * base construction.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.Physics2D;
using Sce.PlayStation.HighLevel.UI;

namespace Tuffy
{
    public class TuffPhysScene : PhysicsScene
    {
        public TuffPhysScene()
        {
            // nothing to do here
        }
    }
}
