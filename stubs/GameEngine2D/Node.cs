// Stand-in for the PlayStation Mobile SDK: Node, the scene tree of GameEngine2D, with its scheduling helpers.
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Node
	{
		public List<Node> Children = new List<Node>();
		public Node Parent;
		public string Name;
		public bool Visible = true;
		public Vector2 Position;
		public Vector2 Scale = new Vector2(1.0f, 1.0f);
		public Vector2 Rotation = new Vector2(1.0f, 0.0f);
		public Vector2 Pivot;
		public float VertexZ;

		public virtual void Update(float dt)
		{
		}

		public void AddChild(Node child)
		{
			if (child.Parent != null)
			{
				child.Parent.Children.Remove(child);
			}
			child.Parent = this;
			Children.Add(child);
		}

		public void RemoveChild(Node child, bool doCleanup)
		{
			if (Children.Remove(child))
			{
				child.Parent = null;
				if (doCleanup)
				{
					child.Cleanup();
				}
			}
		}

		public void RemoveAllChildren(bool doCleanup)
		{
			foreach (Node child in Children.ToArray())
			{
				RemoveChild(child, doCleanup);
			}
		}

		public void Cleanup()
		{
			Scheduler.Instance.UnscheduleAll(this);
			foreach (Node child in Children.ToArray())
			{
				child.Cleanup();
			}
		}

		public void ScheduleUpdate(int priority = 0)
		{
			Scheduler.Instance.Schedule(this, Update, 0.0f, false, priority);
		}

		public void UnscheduleUpdate()
		{
			Scheduler.Instance.Unschedule(this, Update);
		}

		/// <summary>
		/// This stub subtracts only the positions of this node and its ancestors, unlike
		/// GameEngine2D, which also undoes their rotation and scale.
		/// </summary>
		public Vector2 WorldToLocal(Vector2 world)
		{
			for (Node node = this; node != null; node = node.Parent)
			{
				world -= node.Position;
			}
			return world;
		}
	}
}
