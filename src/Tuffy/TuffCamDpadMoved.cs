/*
 * A camera that scrolls with the first gamepad's d-pad and moves its game object to the camera
 * centre. Init registers it with that object through ScheduleComponent.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.Physics2D;

namespace Tuffy
{
	public class TuffCamDpadMoved : TuffCam
	{
		public TuffCamDpadMoved ()
		{

		}

		public TuffCamDpadMoved (GameObject go) : base(go)
		{
		}

		public override void Init(GameObject go)
		{
			base.Init(go);
			gameObject.ScheduleComponent(this);
		}
	

		public override void Update(float t)
		{
			//Scroll the camera based on d-pad input
			
			Vector2 moveVector = Input2.GamePad0.Dpad;				

			// Each step is the d-pad vector times 15 and ignores t, so scrolling speed depends on
			// how often Update runs.
			Camera.Center = Camera.Center + moveVector*15;
			
			// Update the position of the game object
			gameObject.Position = Camera.Center;

		}
	}
}
