/*
 * Drives the level editor with scripted frames the way a player would: it opens the editor from
 * the main menu with Select, creates or loads a level, places and erases pieces, saves, and plays.
 * Each test starts a fresh game with GameRun.Start and then feeds GameRun.Frames lines such as
 * tap, text, wait, hold and show. Each test checks the printed output and the TuffLevel that the
 * editor builds. A `text` line stages the answer that the next tapped text field or popup list
 * takes, so it always comes just before the tap on that widget. The "label …" lines checked here
 * have the form that Widget.PrintTexts gives visible labels.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Tuffy.Tests
{
	public class EditorTests
	{
		/// <summary>
		/// Taps the control that submits the new-level form and waits two frames for the level to
		/// appear. It is appended after the first try and again after a corrected entry.
		/// </summary>
		private const string Finish = "tap 850 520\nwait 2\n";
		
		/// <summary>
		/// Reaches the main menu first, because Select is pressed from there. The trailing show is
		/// what puts the editor's labels into the returned output.
		/// </summary>
		private static string OpenEditor()
		{
			GameRun.Frames(GameRun.MenuFrames);
			return GameRun.Frames("hold Select 1\nwait 2\nshow\n");
		}
		
		/// <summary>
		/// Taps the new-level entry, then fills in name, width and height, each as a staged text
		/// answer followed by a tap on its field, and submits. Width and height are strings so that
		/// a test can enter a bad value such as 0.
		/// </summary>
		private static string NewLevel(string name, string width, string height)
		{
			GameRun.Frames("tap 340 500\nwait 2\n");
			return GameRun.Frames("text " + name + "\ntap 100 50\ntext " + width + "\ntap 480 260\ntext " + height + "\ntap 480 350\n" + Finish + "show\n");
		}
		
		[Fact]
		public void SelectOpensTheEditorWhoseListLoadsASavedLevel()
		{
			GameRun.Start();
			// The copied file name becomes the level's name, so loading it must give "saved".
			File.Copy(VariablesToFiddleWith.permanentLvlPath, "/Documents/saved.level");
			string editor = OpenEditor();
			Assert.Contains("[scene] LevelEditScene", editor);
			Assert.Contains("label /Documents/saved.level", editor);
			
			// The first tap picks the listed file and the second loads it. The loaded level keeps
			// its four collectibles, and Tuffy stays disabled while the editor is open.
			string loaded = GameRun.Frames("tap 100 75\nwait 2\ntap 100 500\nwait 2\nshow\n");
			Assert.Contains("label 1x1 a", loaded);
			Assert.Equal("saved", TuffLevel.Instance.levelName);
			Assert.Equal(4, TuffLevel.Instance.Collectibles.Count);
			Assert.False(TuffLevel.Instance.Tuffy.enabled);
			
			// Played from the editor, back to the menu as the victory's Start does: Select reopens it.
			GameRun.Frames("tap 60 440\nwait 5\n");
			Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene(new MainMenuScene());
			// Select from the menu must come back to the same level, not to an empty editor.
			string reopened = GameRun.Frames("wait 5\nhold Select 1\nwait 2\nshow\n");
			Assert.Contains("[scene] LevelEditScene", reopened);
			Assert.Contains("label 1x1 a", reopened);
			Assert.Equal("saved", TuffLevel.Instance.levelName);
		}
		
		[Fact]
		public void CreateNewBuildsAnEmptyLevelOfThatSizeAndABadEntryShowsItsError()
		{
			GameRun.Start();
			OpenEditor();
			// A width of 0 is rejected with its error label, and no TuffLevel exists until a valid
			// entry.
			string bad = NewLevel("lvl", "0", "1");
			Assert.Contains("label Enter a valid width.", bad);
			Assert.Null(TuffLevel.Instance);
			
			// Only the width is entered again; the name and height from the first try are kept. A
			// size of 1 by 1 gives 20 blocks of 48 across and 12 up, so Right is 960 and Ceiling
			// 576, with no platforms yet.
			string good = GameRun.Frames("text 1\ntap 480 260\n" + Finish + "show\n");
			Assert.Contains("label 1x1 a", good);
			Assert.Equal("lvl", TuffLevel.Instance.levelName);
			Assert.Equal(20 * 48, TuffLevel.Instance.Right);
			Assert.Equal(12 * 48, TuffLevel.Instance.Ceiling);
			Assert.Equal(0, TuffLevel.Instance.staticGeometry.GetObjectCount());
		}
		
		[Fact]
		public void TappingTheLevelPlacesTheSelectedPieceAndTappingItAgainErasesIt()
		{
			GameRun.Start();
			OpenEditor();
			NewLevel("lvl", "1", "1");
			// With the default piece, one platform is placed at block (6, 3), which is 288 by 144
			// in pixels.
			GameRun.Frames("tap 300 400\nwait 2\n");
			Collider placed = Assert.Single(TuffLevel.Instance.staticGeometry.PlatformList());
			Assert.Equal(6 * 48, placed.gameObject.Position.X);
			Assert.Equal(3 * 48, placed.gameObject.Position.Y);
			// A tap ten pixels off still hits that platform, so it is erased rather than a second
			// one being added.
			GameRun.Frames("tap 310 390\nwait 2\n");
			Assert.Empty(TuffLevel.Instance.staticGeometry.PlatformList());
			
			// Popup index 7 selects a piece that places an enemy, and tapping on the enemy removes
			// it in the same way.
			GameRun.Frames("text 7\ntap 800 28\nwait 2\ntap 300 400\nwait 2\n");
			Assert.Single(TuffLevel.Instance.Enemies);
			GameRun.Frames("tap 310 380\nwait 2\n");
			Assert.Empty(TuffLevel.Instance.Enemies);
		}
		
		[Fact]
		public void SaveWritesTheLevelAndSaveAndPlayStartsItWithEnemiesAwake()
		{
			GameRun.Start();
			OpenEditor();
			NewLevel("mine", "1", "1");
			GameRun.Frames("tap 400 400\nwait 2\ntext 7\ntap 800 28\nwait 2\ntap 300 400\nwait 2\n");
			// Saving writes /Documents/mine.level with the one platform and the one enemy, a total
			// of 2.
			GameRun.Frames("tap 60 510\nwait 2\n");
			XmlDocument saved = LevelData.GetLevelDoc("/Documents/mine.level");
			Assert.Equal(2, saved.GetElementsByTagName("platform").Count + saved.GetElementsByTagName("enemy").Count);
			
			// Save and play switches to GameScene with its overlay. The enemy's x changing over 30
			// frames shows that enemies run there.
			string play = GameRun.Frames("tap 60 440\nwait 10\n");
			Assert.Contains("[scene] GameScene", play);
			Assert.Contains("[ui] GameOverlay", play);
			Enemy enemy = Assert.Single(TuffLevel.Instance.Enemies);
			float x = enemy.gameObject.Position.X;
			GameRun.Frames("wait 30\n");
			Assert.NotEqual(x, enemy.gameObject.Position.X);
		}
	}
}
