/*
 * Checks the startup path from splash screen to main menu and the menu's sound and play buttons,
 * booting with GameRun.Start, reaching the menu with GameRun.MenuFrames, and reading both the text
 * returned by GameRun.Frames and the Director, UISystem, MusicSystem and AudioManager state.
 */
using System.IO;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace Tuffy.Tests
{
	public class StartAndMenuTests
	{
		[Fact]
		public void StartShowsTheSplashThenTheMainMenuWithTheTitleMusic()
		{
			GameRun.Start();
			string splash = GameRun.Frames("wait 300\nshow\n");
			Assert.Contains("scene SplashScreen", splash);
			string menu = GameRun.Frames("wait 60\nshow\n");
			Assert.Contains("[scene] MainMenuScene", menu);
			Assert.Contains("[music] dogtune_title.mp3 play", menu);
			Assert.IsType<MainMenuScene>(Director.Instance.CurrentScene);
			Assert.IsType<TuffyUI.MainMenuScene>(UISystem.CurrentScene);
		}
		
		[Fact]
		public void SoundButtonsFlipTheOptionsSaveThemAndTheNextStartAppliesThem()
		{
			GameRun.Start();
			GameRun.Frames(GameRun.MenuFrames);
			// Both sound buttons are tapped; the title music drops to volume 0, music and sounds
			// both report muted, and prefs.dat is written.
			string taps = GameRun.Frames("tap 63 484\nwait 2\ntap 155 484\nwait 2\n");
			Assert.Contains("[music] dogtune_title.mp3 volume 0", taps);
			Assert.True(MusicSystem.Instance.IsMuted());
			Assert.True(AudioManager.IsMuted());
			Assert.True(File.Exists("/Documents/prefs.dat"));
			
			// The restart keeps saved files, so the muted state has to come back from them;
			// tapping Play must then emit no sound line.
			GameRun.Start(keepSaves: true);
			GameRun.Frames(GameRun.MenuFrames);
			Assert.True(MusicSystem.Instance.IsMuted());
			Assert.True(AudioManager.IsMuted());
			Assert.DoesNotContain("[sound]", GameRun.Frames("tap 884 484\nwait 20\n"));
		}
		
		[Fact]
		public void PlayLoadsThePermanentLevelWithTheOverlay()
		{
			GameRun.Start();
			GameRun.Frames(GameRun.MenuFrames);
			string play = GameRun.Frames("tap 884 484\nwait 20\nshow\n");
			Assert.Contains("[scene] GameScene", play);
			Assert.Contains("ui GameOverlay", play);
			Assert.Contains("label x0", play);
			// The permanent level is loaded here, so the counts come from its contents: 4 bones
			// and 2 enemies.
			Assert.Equal(4, TuffLevel.Instance.Collectibles.Count);
			Assert.Equal(2, TuffLevel.Instance.Enemies.Count);
		}
	}
}
