// Stand-in for the PlayStation Mobile SDK: SystemEvents of Sce.PlayStation.Core.Environment, one device frame per call.
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			Device.NextFrame();
		}
	}
}
