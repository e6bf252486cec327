/*
 * Caches the front touch panel's data once per frame, so every static query made within that frame
 * sees the same touch list. The component schedules itself in Init, and its EarlyUpdate clears the
 * cache; the next query refills it from Touch.GetData(0). Each status check scans the whole list
 * and reports whether any touch has the requested status.
 */
namespace Tuffy
{
	using System.Collections.Generic;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Input;
	using Sce.PlayStation.HighLevel.GameEngine2D;

	public class TouchManager : Component
	{
		/// <summary>
		/// Null means the panel has not been read since the last clear.
		/// </summary>
		private static List<TouchData> cachedTouchData;

		public override void Init (GameObject go)
		{
			base.Init (go);

			gameObject.ScheduleComponent(this);
		}

		public override void EarlyUpdate (float t)
		{
			base.Update (t);
			
			TouchManager.ClearTouchData();
		}

		public static void ClearTouchData(){
			cachedTouchData = null;
		}

		public static List<TouchData> GetFrontTouches(){
			if (cachedTouchData != null) {
				return cachedTouchData;
			}

			cachedTouchData = Touch.GetData(0);
			return cachedTouchData;
		}



		public static bool IsThereATouch(){
			return TouchManager.GetFrontTouches().Count > 0;
		}

		public static bool IsATouchJustDown(){

			foreach (TouchData data in TouchManager.GetFrontTouches()) {
				if (data.Status == TouchStatus.Down) {
					return true;
				}
			}
			return false;

		}
		/// <summary>
		/// A touch counts as down here only while it has Move status; a touch in its Down state is
		/// reported by IsATouchJustDown instead.
		/// </summary>
		public static bool IsATouchDown(){
			
			foreach (TouchData data in TouchManager.GetFrontTouches()) {
				if (data.Status == TouchStatus.Move) {
					return true;
				}
			}
			return false;
			
		}

		public static bool IsTouchReleased(){
			
			foreach (TouchData data in TouchManager.GetFrontTouches()) {
				if (data.Status == TouchStatus.Up) {
					return true;
				}
			}
			return false;
			
		}

		/// <summary>
		/// Subtracts the camera centre from the touch position, giving the touch relative to the
		/// centre of the view.
		/// </summary>
		public static Vector2 GetFirstTouchPointScreenPosition(){
			Vector2 cameraPosition = Director.Instance.CurrentScene.Camera2D.Center;
			return Director.Instance.CurrentScene.Camera.GetTouchPos(0, false) - cameraPosition;
		}
		public static Vector2 GetFirstTouchPoint(){
			return Director.Instance.CurrentScene.Camera.GetTouchPos(0, false);
		}
			
			
	}
}
