/*
 * Rectangle with y growing upward, so top is at least bottom for a well-formed rectangle. It has
 * size, centre, overlap and point tests whose edges are inclusive.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public struct TuffRect
	{
		
		public float left;
		public float right;
		public float top;
		public float bottom;
		
		public float Width{get{return right-left;}}
		
		public float Height{get{return top - bottom;}}
		
		public Vector2 center{get{return new Vector2((left+right)/2.0f,(top+bottom)/2.0f);}}
		
		public TuffRect(float l, float r, float b, float t)
		{
			left = l;
			right = r;
			bottom = b;
			top = t;
		}
		
		static bool valueInRange(float val, float min, float max)
		{
            return ((val >= min) && (val <= max));
	    }
		
		bool inWidth(float xPoint)
		{
			return valueInRange(xPoint,left,right);
		}
		
		bool inHeight(float yPoint)
		{
			return valueInRange(yPoint,bottom,top);
		}
		
		/// <summary>
		/// Rectangles that only touch count as overlapping: left 0 to 10 against left 10 to 20
		/// gives xOverlap true.
		/// </summary>
		public static bool rectOverlap(TuffRect A, TuffRect B)
		{
			bool xOverlap = valueInRange(A.left, B.left, B.right) ||
							valueInRange(B.left,A.left,A.right);
			
			bool yOverlap = valueInRange(A.top,B.bottom,B.top) ||
							valueInRange(B.top,A.bottom,A.top);
			
			return xOverlap && yOverlap;
		}
		
		/// <summary>
		/// The rectangles are separated only if one lies strictly past the other on some side, so
		/// shared edges count as intersecting. For example, a right edge at 10 against a left edge
		/// at 10 is not separated.
		/// </summary>
		public bool Intersects(TuffRect another)
		{
			bool separated = left > another.right || another.left > right || bottom > another.top || another.bottom > top;
			return !separated;
		}
		
		/// <summary>
		/// Edges are inclusive, so a point on the boundary of two adjacent rectangles lies inside
		/// both.
		/// </summary>
		public bool PointIsInside(float x, float y)
		{
			
			return inWidth(x) && inHeight(y);
		}
	
		
		public override string ToString()
		{
			
			return "L: "+left+", R: "+right+", U "+top+", D: "+bottom;
		}
	}
}
