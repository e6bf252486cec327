/*
 * Zooms a 2D camera from gamepad input. While Up is held, each frame the view width shrinks by
 * zoomSpeed units per second. While Down is held, it grows by the same rate. The view stays
 * centred on the camera's current centre. Up takes priority if both are held. The public camera
 * field must be assigned before the first Update.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Tuffy
{
    public class CameraZoomer : Component
    {
        public Camera2D camera;
        float zoomSpeed = 200.0f;
        
        public CameraZoomer() : base()
        {}
        
        public CameraZoomer(GameObject gameObject) : base(gameObject)
        {}
        
        public override void Init(GameObject go)
        {
            base.Init(go);
            gameObject.ScheduleComponent(this);
        }
        
        public override void Update(float t)
        {
            if (Sce.PlayStation.HighLevel.GameEngine2D.Base.Input2.GamePad0.Up.Down)
            {
                // Width comes from the camera's current bounds. For example, a width of 960 with t
                // of 0.5 becomes 860.
                float currentSize = camera.CalcBounds().Size.X;
                camera.SetViewFromWidthAndCenter(currentSize - zoomSpeed * t, camera.Center);
            }
            else if (Sce.PlayStation.HighLevel.GameEngine2D.Base.Input2.GamePad0.Down.Down)
            {
                float currentSize = camera.CalcBounds().Size.X;
                camera.SetViewFromWidthAndCenter(currentSize + zoomSpeed * t, camera.Center);
            }
        }
    }
}
