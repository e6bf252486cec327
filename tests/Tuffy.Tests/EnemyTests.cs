using System;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// Where enemies turn: a walking enemy at walls and ledges (stickers are neither), a flying one
	/// at the ends of its flight. The corgi is kept behind a wall at the start, out of the way.
	/// </summary>
	public class EnemyTests
	{
		private static readonly string CorgiPen = LevelPieces.Block(3, 1, 1, 3);
		
		[Fact]
		public void AWalkingEnemyTurnsAtLedgesAndWallsButWalksThroughStickers()
		{
			// On a ledge from x = 384 to 576 with a sticker level with its top just past the end;
			// a bone over the ledge's end is no ground either; on the ground, a sticker in the way
			// of a wall at x = 1440. Enemies are 26.67 wide on
			// each side of their origin and stand 4 into what they walk on.
			string platforms = CorgiPen + LevelPieces.Block(8, 1, 4, 1) + LevelPieces.Sticker(12, 1)
				+ LevelPieces.Sticker(28, 1) + LevelPieces.Block(30, 1, 1, 2);
			GameRun.PlayLevel(LevelPieces.Level(2.4f, 1, platforms, LevelPieces.Enemy(9, 2) + LevelPieces.Enemy(26, 1), LevelPieces.Bone(11, 2)));
			Enemy onLedge = TuffLevel.Instance.Enemies[0];
			Enemy onGround = TuffLevel.Instance.Enemies[1];
			float ledgeMin = float.MaxValue, ledgeMax = float.MinValue, groundMax = float.MinValue;
			int ledgeTurns = 0, groundTurns = 0;
			float ledgeDirection = onLedge.Velocity.X, groundDirection = onGround.Velocity.X;
			for (int frame = 0; frame < 400; frame++)
			{
				GameRun.Frames("wait 1\n");
				Assert.Equal(96 - 4, onLedge.gameObject.Position.Y);
				Assert.Equal(48 - 4, onGround.gameObject.Position.Y);
				ledgeMin = Math.Min(ledgeMin, onLedge.gameObject.Position.X);
				ledgeMax = Math.Max(ledgeMax, onLedge.gameObject.Position.X);
				groundMax = Math.Max(groundMax, onGround.gameObject.Position.X);
				if (Math.Sign(onLedge.Velocity.X) != Math.Sign(ledgeDirection))
				{
					ledgeTurns++;
					ledgeDirection = onLedge.Velocity.X;
				}
				if (Math.Sign(onGround.Velocity.X) != Math.Sign(groundDirection))
				{
					Assert.Equal(1440 - 26.67f, onGround.gameObject.Position.X, 1);
					groundTurns++;
					groundDirection = onGround.Velocity.X;
				}
			}
			// It turns as soon as the ground under its leading corner ends, sticker or not.
			Assert.True(ledgeTurns >= 3);
			Assert.InRange(ledgeMin, 384 + 26.67f - 2, 384 + 26.67f);
			Assert.InRange(ledgeMax, 576 - 26.67f, 576 - 26.67f + 2);
			// It walks through the sticker, turns where it meets the wall and is kept out of it.
			Assert.Equal(1, groundTurns);
			Assert.Equal(1440 - 26.67f, groundMax, 1);
			Assert.True(onGround.gameObject.Position.X < 1344 - 26.67f);
		}
		
		[Fact]
		public void AFlyingEnemyPatrolsFromWhereItStartsToItsFlightDistanceAndBack()
		{
			// It eases in and out of each turn at its acceleration, so it overshoots a little.
			float overshoot = VariablesToFiddleWith.enemyWalkSpeed * VariablesToFiddleWith.enemyWalkSpeed / VariablesToFiddleWith.enemyAcceleration / 2 + 1;
			string flyers = LevelPieces.Flyer(10, 4, false, 2) + LevelPieces.Flyer(20, 3, true, 1);
			GameRun.PlayLevel(LevelPieces.Level(2.4f, 1, CorgiPen, flyers));
			Enemy across = TuffLevel.Instance.Enemies[0];
			Enemy upAndDown = TuffLevel.Instance.Enemies[1];
			float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
			float backX = float.MaxValue, backY = float.MaxValue;
			for (int frame = 0; frame < 480; frame++)
			{
				GameRun.Frames("wait 1\n");
				Assert.Equal(4 * 48, across.gameObject.Position.Y);
				Assert.Equal(20 * 48, upAndDown.gameObject.Position.X);
				float x = across.gameObject.Position.X, y = upAndDown.gameObject.Position.Y;
				minX = Math.Min(minX, x);
				maxX = Math.Max(maxX, x);
				minY = Math.Min(minY, y);
				maxY = Math.Max(maxY, y);
				if (maxX > 480 + 96)
				{
					backX = Math.Min(backX, x);
				}
				if (maxY > 144 + 48)
				{
					backY = Math.Min(backY, y);
				}
			}
			Assert.InRange(minX, 480 - overshoot, 480);
			Assert.InRange(maxX, 480 + 96, 480 + 96 + overshoot);
			Assert.InRange(backX, 480 - overshoot, 480);
			Assert.InRange(minY, 144 - overshoot, 144);
			Assert.InRange(maxY, 144 + 48, 144 + 48 + overshoot);
			Assert.InRange(backY, 144 - overshoot, 144);
		}
		
		[Fact]
		public void AMovingBlockSetsItsRiderOnItsTopWhereverItsEndsAre()
		{
			GameRun.PlayLevel(LevelPieces.Level(2.4f, 1, CorgiPen));
			GameObject block = PlatformFactory.MakeMovingPlatform(new Sce.PlayStation.Core.Vector2(480, 200), new Sce.PlayStation.Core.Vector2(880, 200), new Sce.PlayStation.Core.Vector2(96, 24), 2, "movingblock.png");
			block.GetComponent<MovingBlock>().Land(TuffLevel.Instance.Tuffy);
			Assert.Equal(480, TuffLevel.Instance.Tuffy.GetPosition.X);
			Assert.Equal(224 - 0.1f, TuffLevel.Instance.Tuffy.GetPosition.Y, 3);
		}
	}
}
