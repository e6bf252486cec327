/*
 * Scene node with translation helpers and a world position, found by summing this node's position
 * with every ancestor's.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class TuffNode : Node
	{
		public void Translate(Vector2 translateAmount)
		{
			Position = Position + translateAmount;
		}
		
		public void Translate(float x, float y)
		{
			Translate(new Vector2(x,y));
		}
		
		public Vector2 WorldPosition()
		{
			Vector2 worldPosition = Position;
			Node currNode = Parent;
			while(currNode != null)
			{
				// Adds only positions, so ancestor rotation and scale are not applied.
				worldPosition = worldPosition + currNode.Position;
				currNode = currNode.Parent;
			}
			return worldPosition;
		}
		
	}
}
