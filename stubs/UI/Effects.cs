// Stand-in for the PlayStation Mobile SDK: widget effects and scene transitions; nothing animates, an effect's Start leaves its widget visible.
namespace Sce.PlayStation.HighLevel.UI
{
	public class Effect
	{
		public Widget Widget { get; set; }

		public void Start()
		{
			if (Widget != null)
			{
				Widget.Visible = true;
			}
		}
	}

	public class FadeInEffect : Effect
	{
	}

	public class SlideInEffect : Effect
	{
		public FourWayDirection MoveDirection { get; set; }
	}

	public class TiltDropEffect : Effect
	{
	}

	public class Transition
	{
	}

	public class SlideTransition : Transition
	{
	}

	public class CrossFadeTransition : Transition
	{
	}
}
