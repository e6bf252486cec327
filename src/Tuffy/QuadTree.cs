/*
 * Spatial index of colliders over an axis-aligned rectangle, with y growing from bottom to top.
 * Each node keeps every collider whose transformed rectangle meets its bounds. A node splits into
 * four equal quadrants when it holds more than four colliders and is at least 10 units wide. Inner
 * nodes keep their full lists, and a collider that straddles a split is stored in every quadrant
 * it touches. Queries descend only into nodes whose bounds meet the query and test colliders at
 * the leaves, skipping entries already found.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class QuadTree
	{
		
		const float QUADTREE_MIN_WIDTH = 10;
		const int QUADTREE_MAX_ELEMENTS = 4;
		
		
		
		TuffRect bounds;
		
		public float Bottom{get{return bounds.bottom;}}
		public float Top{get{return bounds.top;}}
		public float Left{get{return bounds.left;}}
		public float Right{get{return bounds.right;}}
		
		QuadTree[] quads;
		
		List<Collider> objectList;
		
		int depth;
		
		public int GetObjectCount()
		{
			return objectList.Count;
		}
		
		public List<Collider> PlatformList()
		{
			return objectList;
		}
		
		/// <summary>
		/// A root of width 80 holding many colliders splits into widths 40, 20, 10 and then 5. A
		/// width-5 node is under the minimum, so it stays a leaf whatever its count.
		/// </summary>
		public QuadTree(float leftBound,float rightBound,float bottomBound,float topBound,List<Collider> objects = null, int depth = 0)
		{
			if(objects == null)
				objects = new List<Collider>();
			
			this.depth = depth;
			
			objectList = new List<Collider>(objects.Count);
			
			bounds = new TuffRect(leftBound,rightBound,bottomBound,topBound);
			
			foreach(var obj in objects)
			{
				if(bounds.Intersects(obj.TransformedRectangle))
					objectList.Add(obj);
			}
			
			// Four or fewer colliders, or a too-narrow node, make a leaf with quads set to null.
			if(objectList.Count <=QUADTREE_MAX_ELEMENTS || bounds.Width < QUADTREE_MIN_WIDTH)
			{
				quads = null;
				return;
			}
			
			// Quadrants are top-left, top-right, bottom-left, bottom-right, and each child
			// refilters this node's list against its own bounds.
			quads = new QuadTree[4];
			quads[0] = new QuadTree(bounds.left,bounds.center.X,bounds.center.Y,bounds.top,objectList,depth+1);
			quads[1] = new QuadTree(bounds.center.X,bounds.right,bounds.center.Y,bounds.top,objectList,depth+1);
			quads[2] = new QuadTree(bounds.left,bounds.center.X,bounds.bottom,bounds.center.Y,objectList,depth+1);
			quads[3] = new QuadTree(bounds.center.X,bounds.right,bounds.bottom,bounds.center.Y,objectList,depth+1);
		
		}
		
		public void InsertCollider(Collider newCollider)
		{
			if(!bounds.Intersects(newCollider.TransformedRectangle))
			{
				return;
			}
			
			// A leaf accepts up to its limit plus one: a leaf holding 4 takes a fifth, and the
			// next insert finds 5, so it adds the sixth and splits.
			if(quads == null && (objectList.Count <= QUADTREE_MAX_ELEMENTS || bounds.Width < QUADTREE_MIN_WIDTH))
			{
				if(!objectList.Contains(newCollider))
					objectList.Add(newCollider);
				return;
			}
			
			if(!objectList.Contains(newCollider))
					objectList.Add(newCollider);
			
			// A node that has just split builds its children from the list, which already holds
			// the new collider. Only nodes that were already split pass it down.
			if(quads == null)
			{
				quads = new QuadTree[4];
				quads[0] = new QuadTree(bounds.left,bounds.center.X,bounds.center.Y,bounds.top,objectList,depth+1);
				quads[1] = new QuadTree(bounds.center.X,bounds.right,bounds.center.Y,bounds.top,objectList,depth+1);
				quads[2] = new QuadTree(bounds.left,bounds.center.X,bounds.bottom,bounds.center.Y,objectList,depth+1);
				quads[3] = new QuadTree(bounds.center.X,bounds.right,bounds.bottom,bounds.center.Y,objectList,depth+1);
			
			}
			else
			{
				quads[0].InsertCollider(newCollider);
				quads[1].InsertCollider(newCollider);
				quads[2].InsertCollider(newCollider);
				quads[3].InsertCollider(newCollider);
			}
			
			
		}
		
		/// <summary>
		/// Walks every branch without a bounds test, so each copy of a straddling collider is
		/// removed.
		/// </summary>
		public void RemoveCollider(Collider collider)
		{
			if(objectList.Contains(collider))
				objectList.Remove(collider);
			
			if(quads == null)
			{
				return;
			}
			
			quads[0].RemoveCollider(collider);
			quads[1].RemoveCollider(collider);
			quads[2].RemoveCollider(collider);
			quads[3].RemoveCollider(collider);
			
		}
		
		/// <summary>
		/// Leaves add only colliders that truly overlap the checking collider and that are not
		/// already in outputList, since straddling colliders appear in several leaves.
		/// </summary>
		public void ColliderOverlaps(Collider checkingCollider, ref List<Collider> outputList)
		{
			if(!bounds.Intersects(checkingCollider.TransformedRectangle))
			{
				return;
			}
			
			if(quads == null)
			{
				for(int i = 0; i < objectList.Count;i++)
				{
					if(objectList[i].Overlaps(checkingCollider) && !outputList.Contains(objectList[i]))
					{
						outputList.Add(objectList[i]);
					}
				}
				
				return;
			}
			
			quads[0].ColliderOverlaps(checkingCollider, ref outputList);
			quads[1].ColliderOverlaps(checkingCollider, ref outputList);
			quads[2].ColliderOverlaps(checkingCollider, ref outputList);
			quads[3].ColliderOverlaps(checkingCollider, ref outputList);
		}
		
		/// <summary>
		/// A point outside the root's bounds is tested against every collider at this node by
		/// linear scan. That scan does not skip entries already in outputList.
		/// </summary>
		public void PointOverlaps(Vector2 collisionPoint, ref List<Collider> outputList)
		{
			if(!bounds.PointIsInside(collisionPoint.X,collisionPoint.Y))
			{
				for(int i = 0; i < objectList.Count;i++)
				{
					if(objectList[i].TransformedRectangle.PointIsInside(collisionPoint.X,collisionPoint.Y))
					{
						outputList.Add(objectList[i]);
					}
				}
				return;
			}
			
			PointOverlapsSubThing(collisionPoint, ref outputList);
		}
		
		/// <summary>
		/// A point on a shared quadrant edge lies inside more than one child, because the bounds
		/// are inclusive; the Contains check stops it adding a collider twice.
		/// </summary>
		void PointOverlapsSubThing(Vector2 collisionPoint, ref List<Collider> outputList)
		{
			if(!bounds.PointIsInside(collisionPoint.X,collisionPoint.Y))
			{
				return;
			}
			
			if(quads == null)
			{
				for(int i = 0; i < objectList.Count;i++)
				{
					if(objectList[i].TransformedRectangle.PointIsInside(collisionPoint.X,collisionPoint.Y)
						&& !outputList.Contains(objectList[i]))
					{
						outputList.Add(objectList[i]);
					}
				}
				return;
			}
			
			quads[0].PointOverlapsSubThing(collisionPoint, ref outputList);
			quads[1].PointOverlapsSubThing(collisionPoint, ref outputList);
			quads[2].PointOverlapsSubThing(collisionPoint, ref outputList);
			quads[3].PointOverlapsSubThing(collisionPoint, ref outputList);
		}
		
		public void SlowPointOverlap(Vector2 collisionPoint, ref List<Collider> outputList)
		{
			
		}
		
		public int GetNumberOfPieces()
		{
			return objectList.Count;
		}
		
		/// <summary>
		/// Always rebuilds all four children from the current list, even if the node holds four or
		/// fewer colliders.
		/// </summary>
		public void ReorganizeTree()
		{
			quads = new QuadTree[4];
			
			quads[0] = new QuadTree(bounds.left,bounds.center.X,bounds.center.Y,bounds.top,objectList,depth+1);
			quads[1] = new QuadTree(bounds.center.X,bounds.right,bounds.center.Y,bounds.top,objectList,depth+1);
			quads[2] = new QuadTree(bounds.left,bounds.center.X,bounds.bottom,bounds.center.Y,objectList,depth+1);
			quads[3] = new QuadTree(bounds.center.X,bounds.right,bounds.bottom,bounds.center.Y,objectList,depth+1);
		}
	}
}
