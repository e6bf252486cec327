using System.Collections.Generic;
using Sce.PlayStation.Core;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// TuffRect's overlap and point rules, and the QuadTree queries that every collision in the game
	/// goes through.
	/// </summary>
	public class GeometryTests
	{
		private static Collider Box(float left, float right, float bottom, float top)
		{
			Collider collider = new GameObject().AddComponent<Collider>();
			collider.SetBoundingRectangle(left, right, bottom, top);
			return collider;
		}
		
		private static List<Collider> Overlapping(QuadTree tree, Collider probe)
		{
			List<Collider> found = new List<Collider>();
			tree.ColliderOverlaps(probe, ref found);
			return found;
		}
		
		private static List<Collider> AtPoint(QuadTree tree, float x, float y)
		{
			List<Collider> found = new List<Collider>();
			tree.PointOverlaps(new Vector2(x, y), ref found);
			return found;
		}
		
		private static void Overlap(bool expected, TuffRect a, TuffRect b)
		{
			Assert.Equal(expected, a.Intersects(b));
			Assert.Equal(expected, b.Intersects(a));
		}
		
		[Fact]
		public void RectanglesThatShareAnEdgeOverlapAndAnyGapOnAnySideSeparatesThem()
		{
			TuffRect box = new TuffRect(0, 10, 0, 10);
			
			// Touching on any side counts, and a gap on any side separates them, either way round.
			Overlap(true, box, new TuffRect(10, 20, 0, 10));
			Overlap(true, box, new TuffRect(-10, 0, 0, 10));
			Overlap(true, box, new TuffRect(0, 10, 10, 20));
			Overlap(true, box, new TuffRect(0, 10, -10, 0));
			Overlap(true, box, new TuffRect(2, 3, 2, 3));
			Overlap(false, box, new TuffRect(10.5f, 20, 0, 10));
			Overlap(false, box, new TuffRect(-10, -0.5f, 0, 10));
			Overlap(false, box, new TuffRect(0, 10, 10.5f, 20));
			Overlap(false, box, new TuffRect(0, 10, -10, -0.5f));
			
			// Points on the border are inside; y grows upward, so top is the larger value.
			Assert.True(box.PointIsInside(0, 0));
			Assert.True(box.PointIsInside(10, 10));
			Assert.False(box.PointIsInside(10.5f, 5));
			Assert.False(box.PointIsInside(-0.5f, 5));
			Assert.False(box.PointIsInside(5, 10.5f));
			Assert.False(box.PointIsInside(5, -0.5f));
		}
		
		[Fact]
		public void QuadTreeFindsEachOverlapOnceAcrossSplitsInsertsAndRemovals()
		{
			// Eight small boxes near the corners force the 100 x 100 root to split; the big one
			// straddles both split lines, so it sits in all four quarters; one sticks out of the root.
			List<Collider> boxes = new List<Collider>
			{
				Box(2, 7, 2, 7), Box(14, 19, 2, 7), Box(80, 85, 2, 7), Box(92, 97, 14, 19),
				Box(2, 7, 80, 85), Box(14, 19, 92, 97), Box(80, 85, 80, 85), Box(92, 97, 92, 97)
			};
			Collider straddling = Box(40, 60, 40, 60);
			Collider stickingOut = Box(-20, 5, 70, 75);
			boxes.Add(straddling);
			boxes.Add(stickingOut);
			Collider outside = Box(200, 210, 200, 210);
			boxes.Add(outside);
			QuadTree tree = new QuadTree(0, 100, 0, 100, boxes);
			
			Assert.Equal(10, tree.GetObjectCount());
			Assert.Equal(new List<Collider> { straddling }, Overlapping(tree, Box(45, 55, 45, 55)));
			Assert.Equal(new List<Collider> { boxes[0], boxes[1] }, Overlapping(tree, Box(0, 14, 0, 14)));
			Assert.Equal(new List<Collider> { boxes[6], boxes[7] }, Overlapping(tree, Box(84, 93, 84, 93)));
			Assert.Equal(new List<Collider> { boxes[2] }, AtPoint(tree, 82, 5));
			Assert.Empty(Overlapping(tree, Box(150, 250, 150, 250)));
			
			// The centre lies on both split lines: every quarter is visited, one answer comes back.
			Assert.Equal(new List<Collider> { straddling }, AtPoint(tree, 50, 50));
			// A point outside the root still finds the box that reaches out to it.
			Assert.Equal(new List<Collider> { stickingOut }, AtPoint(tree, -10, 72));
			
			// A box inserted into the split tree is found in the quarter it lands in.
			Collider added = Box(80, 90, 10, 20);
			tree.InsertCollider(added);
			Assert.Equal(new List<Collider> { added }, Overlapping(tree, Box(85, 86, 15, 16)));
			Assert.Equal(new List<Collider> { added }, AtPoint(tree, 85, 15));
			
			// Removal reaches every node, even after the box has moved away from where it was put.
			added.gameObject.Position = new Vector2(200, 200);
			tree.RemoveCollider(added);
			straddling.gameObject.Position = new Vector2(30, 0);
			tree.RemoveCollider(straddling);
			Assert.Equal(9, tree.GetObjectCount());
			added.gameObject.Position = Vector2.Zero;
			straddling.gameObject.Position = Vector2.Zero;
			Assert.Empty(AtPoint(tree, 85, 15));
			Assert.Empty(AtPoint(tree, 50, 50));
			Assert.Empty(Overlapping(tree, Box(45, 55, 45, 55)));
			
			// Down to four after more removals, the split root still hands a new box to its quarters.
			for (int i = 0; i < 5; i++)
			{
				tree.RemoveCollider(boxes[i]);
			}
			Collider late = Box(30, 35, 30, 35);
			tree.InsertCollider(late);
			Assert.Equal(new List<Collider> { late }, AtPoint(tree, 32, 32));
		}
		
		[Fact]
		public void ACircleThroughAHorizontalSideAndAnAngleWrappedPastAHalfTurnKeepTheirPlace()
		{
			// Right triangles with their horizontal side first, then last: the centre is midway
			// along the long side.
			foreach (TuffCircle circle in new[] {
				TuffMath.CircleFromThreePoints(new Vector2(0, 0), new Vector2(2, 0), new Vector2(0, 2)),
				TuffMath.CircleFromThreePoints(new Vector2(0, 0), new Vector2(0, 2), new Vector2(2, 2)) })
			{
				Assert.Equal(1, circle.Center.X, 4);
				Assert.Equal(1, circle.Center.Y, 4);
				Assert.Equal(System.Math.Sqrt(2), circle.Radius, 4);
			}
			Assert.Equal(-90, TuffMath.WrapDegree180(270));
			Assert.Equal(90, TuffMath.WrapDegree180(-270));
		}
		
		[Fact]
		public void BlocksTileTheirTextureSideBySideAndASlopeGivesItsHeightAndItsNormal()
		{
			// Four blocks by two with a two-block texture take two tiles, the second 96 along.
			GameObject wide = PlatformFactory.MakeBlockedPlatform(0, 0, 4, 2, "tilesets/grass/block1x1A.png", false, 2, 2, true, 1);
			Assert.Equal(2, wide.Children.Count);
			Assert.Equal(new Vector2(96, 0), wide.Children[1].Position);
			
			// A slope from (0, 16) to (96, 64) placed at (100, 50) is 40 above it halfway along.
			GameObject slope = PlatformFactory.MakeSlopedPlatform(new Vector2(100, 50), new Vector2(0, 16), new Vector2(96, 64), "tilesets/grass/block1x1A.png", false, "slope", 1);
			Assert.Equal(new Vector2(148, 90), slope.GetComponent<SlopeCollider>().PointOnSlope(148));
			// Its normal is square to it and points up, away from the ground under it.
			SlopeLevelBlock block = slope.GetComponent<SlopeLevelBlock>();
			Vector2 normal = block.NormalVector(), along = block.SlopeVector();
			Assert.Equal(0, normal.X * along.X + normal.Y * along.Y);
			Assert.True(normal.Y > 0);
		}
	}
}
