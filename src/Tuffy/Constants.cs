/*
 * Game-wide tuning values: a fixed target of 60 frames per second and three skateboard
 * coefficients that, being static rather than const, can change at run time.
 */
namespace Tuffy
{
	public class Constants
	{
		public const float targetFrameRate = 60f;
		public static float SkateboardKickoffCoefficient = 0.5f;
		public static float SkateboardReboundCoefficient = 0.5f;
		public static float SkateboardSlowdownRate = 0.5f;
	}
}
