using System;
using System.Text.RegularExpressions;
using Sce.PlayStation.Core;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// TheCorgi's rules: how a block pushes it out, the jump states, and stomping against touching
	/// an enemy's side. Ground is the level's bottom row, whose top is at 48; the corgi stands with
	/// its feet 4 into it, at y = 44.
	/// </summary>
	public class CorgiTests
	{
		private const float Standing = 44;
		
		private static TheCorgi Corgi
		{
			get { return TuffLevel.Instance.Tuffy; }
		}
		
		private static int Count(string output, string sound)
		{
			return Regex.Matches(output, Regex.Escape("[sound] " + sound)).Count;
		}
		
		[Fact]
		public void TheFloorHoldsTheCorgiAndAWallPushesItOutBouncingItBackOnlyWhenFast()
		{
			// A wall three blocks high at x = 12 (576): the corgi, 14 wide to the right of its
			// origin, reaches it at full speed.
			GameRun.PlayLevel(LevelPieces.Level(2, 1, LevelPieces.Block(12, 1, 1, 3)));
			int bonkFrame = -1;
			string all = "";
			for (int frame = 0; frame < 100; frame++)
			{
				string output = GameRun.Frames("wait 1\n");
				all += output;
				Assert.Equal(Standing, Corgi.GetPosition.Y);
				Assert.True(Corgi.OnGround);
				if (bonkFrame < 0 && output.Contains("bonk.wav"))
				{
					bonkFrame = frame;
					Assert.Equal(576 - 14, Corgi.GetPosition.X);
					Assert.Equal(-VariablesToFiddleWith.playerWallElasticity * VariablesToFiddleWith.playerMaxRunSpeed, Corgi.Velocity.X, 3);
				}
				else if (bonkFrame >= 0 && frame <= bonkFrame + 5)
				{
					// It moves off the wall.
					Assert.True(Corgi.GetPosition.X < 576 - 14);
				}
			}
			Assert.True(bonkFrame > 0);
			Assert.Equal(1, Count(all, "bonk.wav"));
			
			// Starting almost against the wall, it touches it slowly: pushed out and stopped, no bonk.
			GameRun.PlayLevel(LevelPieces.Level(2.4f, 1, LevelPieces.Block(3, 1, 1, 3)));
			string slow = GameRun.Frames("wait 30\n");
			Assert.Equal(0, Count(slow, "bonk.wav"));
			Assert.Equal(144 - 14, Corgi.GetPosition.X);
			Assert.Equal(0, Corgi.Velocity.X);
		}
		
		[Fact]
		public void ACeilingStopsTheRiseAndEndsTheJumpEvenWhileJumpIsHeld()
		{
			// A block from 192 to 240 high over x = 336 to 480; the corgi's box is 64 high.
			GameRun.PlayLevel(LevelPieces.Level(2, 1, LevelPieces.Block(7, 4, 3, 1)));
			GameRun.Frames("wait 45\n");
			string output = "";
			for (int frame = 0; frame < 20 && !output.Contains("bonk.wav"); frame++)
			{
				output = GameRun.Frames("hold Cross 1\n");
			}
			Assert.Contains("bonk.wav", output);
			Assert.Equal(192 - 64, Corgi.GetPosition.Y, 3);
			Assert.Equal(0, Corgi.Velocity.Y);
			float y = Corgi.GetPosition.Y;
			string held = "";
			for (int frame = 0; frame < 5; frame++)
			{
				held += GameRun.Frames("hold Cross 1\n");
				Assert.True(Corgi.Velocity.Y < 0);
				Assert.True(Corgi.GetPosition.Y < y);
				y = Corgi.GetPosition.Y;
			}
			Assert.Equal(0, Count(held, "bonk.wav"));
		}
		
		[Fact]
		public void AJumpStartsOnlyFromTheGroundAndHoldingPastItsBoostOnlyFloatsItDown()
		{
			// The boost stops after its longest time, so holding longer reaches no higher; held
			// on, the flutter lets the corgi down more slowly.
			float[] peaks = new float[2];
			int[] airFrames = new int[2];
			string all = "";
			for (int run = 0; run < 2; run++)
			{
				GameRun.PlayLevel(LevelPieces.Level(2, 1, ""));
				GameRun.Frames("wait 10\n");
				for (int frame = 0; frame == 0 || !Corgi.OnGround; frame++)
				{
					all += GameRun.Frames(frame < (run == 0 ? 25 : 45) ? "hold Cross 1\n" : "wait 1\n");
					peaks[run] = Math.Max(peaks[run], Corgi.GetPosition.Y);
					airFrames[run]++;
				}
			}
			Assert.Equal(peaks[0], peaks[1]);
			Assert.True(airFrames[1] > airFrames[0] + 5);
			Assert.Equal(2, Count(all, "jump.wav"));
			
			// Released, then pressed again on the way down: no second jump in the air.
			string air = GameRun.Frames("hold Cross 1\nwait 10\n");
			Assert.False(Corgi.OnGround);
			Assert.True(Corgi.Velocity.Y < 0);
			air += GameRun.Frames("hold Cross 1\n");
			Assert.True(Corgi.Velocity.Y < 0);
			Assert.Equal(1, Count(air, "jump.wav"));
		}
		
		[Fact]
		public void ATurnInTheAirOnceTheWallJumpWindowHasClosedOnlySlowsTheRun()
		{
			// A wall five blocks high at x = 12; a jump held from x = 444 meets it in the air.
			GameRun.PlayLevel(LevelPieces.Level(2, 1, LevelPieces.Block(12, 1, 1, 5)));
			GameRun.Frames("wait 60\n");
			int bonkFrame = -1;
			int late = (int)(VariablesToFiddleWith.playerWallJumpWindow * 60) + 2;
			for (int frame = 0; bonkFrame < 0 || frame < bonkFrame + late; frame++)
			{
				string output = GameRun.Frames(frame < 30 ? "hold Cross 1\n" : "wait 1\n");
				if (bonkFrame < 0 && output.Contains("bonk.wav"))
				{
					Assert.False(Corgi.OnGround);
					bonkFrame = frame;
				}
			}
			Assert.False(Corgi.OnGround);
			Vector2 before = Corgi.Velocity;
			string turn = GameRun.Frames("hold Left 1\n");
			Assert.DoesNotContain("trampoline.wav", turn);
			Assert.False(FrameFreezer.Frozen());
			Assert.Equal(before.X * VariablesToFiddleWith.airTurnSpeedDecay, Corgi.Velocity.X, 3);
			Assert.True(Corgi.Velocity.Y < before.Y);
		}
		
		[Fact]
		public void ALongFallAtFullSpeedStunsTheCorgiUntilItsTimeIsUp()
		{
			// From 20 blocks up the fall lasts well over half a second at the capped speed.
			GameRun.PlayLevel(LevelPieces.Level(2, 20, ""));
			string output = "";
			while (!Corgi.OnGround)
			{
				output = GameRun.Frames("wait 1\n");
			}
			Assert.Contains("jump_land.wav", output);
			Assert.Contains("bonk.wav", output);
			float x = Corgi.GetPosition.X;
			bool landedAgain = false;
			// It hops, lands again while still stunned, and stays put for about a second.
			for (int frame = 0; frame < 55; frame++)
			{
				GameRun.Frames("wait 1\n");
				landedAgain |= frame > 1 && Corgi.OnGround;
				Assert.Equal(x, Corgi.GetPosition.X);
			}
			Assert.True(landedAgain);
			GameRun.Frames("wait 10\n");
			Assert.True(Corgi.GetPosition.X > x);
		}
		
		[Fact]
		public void ACrumbledWalkerIsHarmlessUntilItRisesButAStunnedFlyerBouncesTheCorgiAgain()
		{
			// The corgi drops from 5 blocks onto an enemy below it, holding jump: a full jump.
			GameRun.PlayLevel(LevelPieces.Level(2, 5, "", LevelPieces.Enemy(2, 1)));
			Enemy walker = TuffLevel.Instance.Enemies[0];
			string output = "";
			for (int frame = 0; frame < 30 && !output.Contains("squashedenemy.wav"); frame++)
			{
				output = GameRun.Frames("hold Cross 1\n");
			}
			Assert.Contains("squashedenemy.wav", output);
			Assert.True(FrameFreezer.Frozen());
			while (FrameFreezer.Frozen())
			{
				GameRun.Frames("wait 1\n");
			}
			Assert.Equal(VariablesToFiddleWith.playerBaseJumpSpeed, Corgi.Velocity.Y);
			Assert.True(walker.Dead);
			
			// It falls back onto the crumbled enemy and runs through it: no second stomp, no death.
			output = GameRun.Frames("wait 60\n");
			Assert.DoesNotContain("squashedenemy.wav", output);
			Assert.DoesNotContain("death.wav", output);
			Assert.True(Corgi.GetPosition.X > walker.gameObject.Position.X + 80);
			Assert.True(walker.Dead);
			GameRun.Frames("wait 70\n");
			Assert.False(walker.Dead);
			Assert.NotEqual(0, walker.Velocity.X);
			
			// A stunned flyer stays where it was hit and bounces the corgi each time it lands on it.
			GameRun.PlayLevel(LevelPieces.Level(2, 8, "", LevelPieces.Flyer(2, 2, false, 3)));
			output = GameRun.Frames("wait 120\n");
			Assert.True(Count(output, "squashedenemy.wav") >= 3);
			Assert.DoesNotContain("death.wav", output);
		}
	}
}
