using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// MusicSystem's and AudioManager's toggles: what they do to the tracks and sounds that follow,
	/// what they save, and how the menu applies the saved options when it is built again.
	/// </summary>
	public class AudioTests
	{
		private static string BackToTheMenu()
		{
			// As the victory screen's Start does.
			Director.Instance.ReplaceScene(new MainMenuScene());
			return GameRun.Frames("wait 2\n");
		}
		
		private static void InOrder(string output, params string[] lines)
		{
			int at = -1;
			foreach (string line in lines)
			{
				int next = output.IndexOf(line + "\n", at + 1);
				Assert.True(next > at, line + " missing or out of order in:\n" + output);
				at = next;
			}
		}
		
		[Fact]
		public void MutedMusicStartsEveryNewTrackSilentUntilToggledBackOnWhichIsSaved()
		{
			GameRun.Start();
			GameRun.Frames(GameRun.MenuFrames);
			MusicSystem.Instance.ToggleMusic();
			Assert.False(DataManager.LoadOptions().musicOn);
			Assert.True(DataManager.LoadOptions().sfxOn);
			
			// The level's track replaces the title's and starts at the muted volume.
			string level = GameRun.Frames("hold Start 1\nwait 20\n");
			InOrder(level, "[music] dogtune_title.mp3 stop", "[music] dogtune.mp3 play", "[music] dogtune.mp3 volume 0");
			string menu = BackToTheMenu();
			InOrder(menu, "[music] dogtune.mp3 stop", "[music] dogtune_title.mp3 play", "[music] dogtune_title.mp3 volume 0");
			Assert.True(MusicSystem.Instance.IsMuted());
			
			MusicSystem.Instance.ToggleMusic();
			Assert.False(MusicSystem.Instance.IsMuted());
			Assert.True(DataManager.LoadOptions().musicOn);
			Assert.Equal(1.0f, MusicSystem.Instance.MusicDatabase["dogtune_title.mp3"].Volume);
			Assert.DoesNotContain("volume", GameRun.Frames("hold Start 1\nwait 20\n"));
		}
		
		[Fact]
		public void EffectsTurnedOffStayOffWhenTheMenuIsBuiltAgainAndComeBackWhenToggled()
		{
			GameRun.Start();
			GameRun.Frames(GameRun.MenuFrames);
			AudioManager.ToggleSound();
			Assert.False(DataManager.LoadOptions().sfxOn);
			Assert.True(DataManager.LoadOptions().musicOn);
			
			// The menu applies the saved "off" only to effects that are on: built again, it must
			// not flip them back.
			BackToTheMenu();
			Assert.True(AudioManager.IsMuted());
			string level = GameRun.Frames("hold Start 1\nwait 20\nhold Cross 1\nwait 30\n");
			Assert.Contains("[scene] GameScene", level);
			Assert.DoesNotContain("[sound]", level);
			
			AudioManager.ToggleSound();
			Assert.True(DataManager.LoadOptions().sfxOn);
			Assert.Contains("[sound] jump.wav", GameRun.Frames("hold Cross 1\nwait 30\n"));
		}
	}
}
