// Stand-in for the PlayStation Mobile SDK: Scene and TransitionSolidFade of GameEngine2D.
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public delegate float DTween(float t);

	public class Scene : Node
	{
		public readonly Camera2D Camera2D = new Camera2D();

		public Camera2D Camera
		{
			get { return Camera2D; }
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}
	}

	public class TransitionSolidFade : Scene
	{
		public Scene PreviousScene;
		Scene next;
		public float Duration;
		public DTween Tween;
		float elapsed;

		public TransitionSolidFade(Scene next)
		{
			this.next = next;
		}

		public override void OnEnter()
		{
			elapsed = 0.0f;
			ScheduleUpdate();
		}

		public override void OnExit()
		{
			UnscheduleUpdate();
		}

		/// <summary>
		/// This stub waits out Duration and then switches scene without fading; Tween is never
		/// used, unlike GameEngine2D.
		/// </summary>
		public override void Update(float dt)
		{
			elapsed += dt;
			if (elapsed >= Duration - 0.0001f)
			{
				UnscheduleUpdate();
				Director.Instance.ReplaceScene(next);
			}
		}
	}
}
