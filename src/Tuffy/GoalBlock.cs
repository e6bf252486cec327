/*
 * Level block that runs the normal landing behaviour and then writes "victory" to the console.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Tuffy
{
	public class GoalBlock : LevelBlock
	{
		
		public GoalBlock () { }
		
		public override void Land (TheCorgi aCorgi)
		{
			base.Land (aCorgi);
			Console.WriteLine("victory");

		}
		
	}
}
