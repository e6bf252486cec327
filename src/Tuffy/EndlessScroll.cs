/*
 * Keeps two equal-width tiles leapfrogging under the camera so a horizontal backdrop never runs
 * out. Each LateUpdate, once both tiles are assigned, it measures the camera centre in each tile's
 * local space. When the centre lies more than one tile width to one side of a tile, that tile
 * moves to the far side of the other tile. The tile references and the camera controller must be
 * set from outside before any scrolling happens.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Tuffy;
using ZalvoDor;
using Sce.PlayStation.HighLevel.Physics2D;


namespace Tuffy
{
    public class EndlessScroll : Component
    {
        public TuffCam cameraController;
        public MIVEFENSpriteTile spriteOne;
        public MIVEFENSpriteTile spriteTwo;

        public EndlessScroll()
        {
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            this.gameObject.ScheduleComponent(this);
        }

        public override void LateUpdate(float t)
        {
            base.LateUpdate(t);
            if (this.spriteOne == null || this.spriteTwo == null)
            {
                return;
            }
            Director.Instance.CurrentScene.Camera2D.CalcBounds();
            Sce.PlayStation.Core.Vector2 center = cameraController.Camera.Center;
            // The local X of the camera centre, negated. Below -width the centre is more than a
            // width to the right of the tile's origin; above +width it is more than a width to the
            // left.
            float scrollOne = -this.spriteOne.WorldToLocal(center).X;
            float scrollTwo = -this.spriteTwo.WorldToLocal(center).X;
            // Only spriteOne's width is read, so both tiles are expected to share it.
            float width = this.spriteOne.Quad.S.X;
            if (scrollOne < -width)
            {
                Sce.PlayStation.Core.Vector2 position = this.spriteOne.Position;
                position.X = this.spriteTwo.Position.X + width;
                this.spriteOne.Position = position;
            }
            else if (scrollOne > width)
            {
                Sce.PlayStation.Core.Vector2 position = this.spriteOne.Position;
                position.X = this.spriteTwo.Position.X - width;
                this.spriteOne.Position = position;
            }
            // This test sees spriteOne's possibly just-moved position. Example with unscaled tiles
            // of width 100 at X 0 and 100 and the centre at 150: tile one gives -150 and moves to
            // 200, while tile two gives -50 and stays.
            if (scrollTwo < -width)
            {
                Sce.PlayStation.Core.Vector2 position = this.spriteTwo.Position;
                position.X = this.spriteOne.Position.X + width;
                this.spriteTwo.Position = position;
                return;
            }
            if (scrollTwo > width)
            {
                Sce.PlayStation.Core.Vector2 position = this.spriteTwo.Position;
                position.X = this.spriteOne.Position.X - width;
                this.spriteTwo.Position = position;
            }
        }
    }
}
