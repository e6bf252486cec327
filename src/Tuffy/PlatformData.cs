/*
 * Empty data holders for platforms and enemies. Nothing here reads or writes PlatformData's
 * private fields, and the subclasses add no members.
 */
namespace Tuffy
{
	public class PlatformData
	{
		private bool wallJumpable;
		private TuffVector size;
		private TuffVector position;
		private string texture;

		public PlatformData ()
		{
		}
	}

	public class EnemyData
	{
		public EnemyData()
		{

		}
	}

	public class GoalPlatformData : PlatformData
	{
		public GoalPlatformData()
		{

		}
	}

	public class MovingPlatformData : PlatformData
	{
		public MovingPlatformData()
		{

		}
	}

}
