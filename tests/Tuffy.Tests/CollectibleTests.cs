using System.Text.RegularExpressions;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// A bone's states: waiting, taken once with its burst, and back again only through Reset.
	/// </summary>
	public class CollectibleTests
	{
		[Fact]
		public void ABoneIsTakenOnceWithABriefBurstAndIsBackOnlyAfterAReset()
		{
			// The bone stands on the ground at x = 240, 76 wide: the corgi overlaps it for many frames.
			GameRun.PlayLevel(LevelPieces.Level(2, 1, "", "", LevelPieces.Bone(5, 1)));
			TheCorgi corgi = TuffLevel.Instance.Tuffy;
			Collectible bone = TuffLevel.Instance.Collectibles[0];
			Assert.False(bone.Collected());
			
			string output = "";
			while (corgi.BonesCollected == 0)
			{
				Assert.True(corgi.GetPosition.X < 240);
				output += GameRun.Frames("wait 1\n");
			}
			Assert.True(bone.Collected());
			output += GameRun.Frames("wait 2\n");
			Assert.False(bone.sprite.Visible);
			Assert.True(bone.bubbleSprite.Visible);
			output += GameRun.Frames("wait 60\n");
			Assert.False(bone.bubbleSprite.Visible);
			Assert.False(bone.sprite.Visible);
			
			// Touched again and again, and collected again by hand: still one bone, one sound.
			bone.Collect();
			output += GameRun.Frames("wait 1\n");
			Assert.Equal(1u, corgi.BonesCollected);
			Assert.Single(Regex.Matches(output, Regex.Escape("[sound] boneget.wav")));
			Assert.Single(bone.gameObject.GetAllComponentsOfType<CollectibleCounter>());
			
			// Reset shows it again, and it waits one update before it can be taken.
			bone.Reset();
			Assert.True(bone.sprite.Visible);
			Assert.True(bone.Collected());
			GameRun.Frames("wait 1\n");
			Assert.False(bone.Collected());
			corgi.Reset();
			output = GameRun.Frames("wait 40\n");
			Assert.Equal(1u, corgi.BonesCollected);
			Assert.Contains("boneget.wav", output);
			Assert.True(bone.Collected());
		}
	}
}
