// Stand-in for the PlayStation Mobile SDK: PhysicsScene of Physics2D (the game only derives from it).
namespace Sce.PlayStation.HighLevel.Physics2D
{
	public class PhysicsScene
	{
	}
}
