/*
 * Circle value holding a centre and radius, with no setters, buildable from either a TuffVector or
 * a plain Vector2 centre. TuffMath.CircleFromThreePoints returns it, using radius 0 for degenerate
 * point sets.
 */
namespace Tuffy
{
	using Sce.PlayStation.Core;

	public struct TuffCircle
	{
		private float radius;
		private TuffVector centerPoint;

		public float Radius{get{
				return this.radius;
			}
		}
		public TuffVector Center{
			get{
				return this.centerPoint;
			}
		}

		public TuffCircle (TuffVector centerPoint, float radius)
		{
			this.centerPoint = centerPoint;
			this.radius = radius;
		}
		public TuffCircle (Vector2 centerPoint, float radius)
		{
			this.centerPoint = new TuffVector(centerPoint);
			this.radius = radius;
		}
	}
}
