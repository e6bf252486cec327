/*
 * Holds one physics setting, a time-step limit of 0.05.
 */
namespace Tuffy
{
	using Sce.PlayStation.Core;
	public static class TuffPhysics
	{
		public const float timeStepLimit = 0.05f;
	}
}
