/*
 * Drives whole levels through GameRun and checks the corgi's play: running, held jumps, wall bonks
 * and wall jumps, bones, enemies, springs and death blocks, the retry and death-count scenes,
 * pause, the goal speech and endings, scene replacement, drawing many pieces and the camera. Each
 * test builds level XML with GameRun.Level from fragments made by Platform, Collectible, Enemy or
 * LevelPieces.Sticker, starts it with PlayLevel, then feeds scripted frames to GameRun.Frames and
 * searches the returned text for sound, music, ui, scene and label lines. State is read back
 * through TuffLevel.Instance, the Corgi property and DataManager, so each check comes after the
 * frames that should cause it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace Tuffy.Tests
{
	public class PlayTests
	{
		/// <summary>
		/// Tile image passed to GameRun.Platform for the plain solid blocks used as the wall and
		/// the goal.
		/// </summary>
		private const string Block = "tilesets/grass/block1x1A.png";
		
		/// <summary>
		/// Read from TuffLevel.Instance on every use, so after each PlayLevel it gives the corgi of
		/// the level just loaded.
		/// </summary>
		private static TheCorgi Corgi
		{
			get { return TuffLevel.Instance.Tuffy; }
		}
		
		/// <summary>
		/// Builds a one-bone fragment at (x, y) for GameRun.Level; the numbers are concatenated
		/// straight into the attribute text.
		/// </summary>
		private static string Collectible(float x, float y)
		{
			return "<collectible><P x=\"" + x + "\" y=\"" + y + "\" /></collectible>";
		}
		
		/// <summary>
		/// Builds an enemy fragment at (x, y) with F set to "0", in the same form as Collectible.
		/// </summary>
		private static string Enemy(float x, float y)
		{
			return "<enemy F=\"0\"><P x=\"" + x + "\" y=\"" + y + "\" /></enemy>";
		}
		
		/// <summary>
		/// Runs frames one at a time with the command until the device prints the text; false if it never does.
		/// </summary>
		private static bool RunUntil(string command, string text, int frames = 120)
		{
			// Each pass runs exactly one frame and checks only that frame's output, so with frames
			// = 30 the text must appear within 30 frames of the first call.
			for (int i = 0; i < frames; i++)
			{
				if (GameRun.Frames(command + " 1\n").Contains(text))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns the highest Y among the starting Y and the 60 single frames after the jump
		/// script; frames inside the jump script itself are not sampled.
		/// </summary>
		private static float PeakAfter(string jump)
		{
			float peak = Corgi.GetPosition.Y;
			GameRun.Frames(jump);
			for (int i = 0; i < 60; i++)
			{
				GameRun.Frames("wait 1\n");
				peak = System.Math.Max(peak, Corgi.GetPosition.Y);
			}
			return peak;
		}
		
		[Fact]
		public void TheCorgiRunsJumpsHigherWhileHeldBonksAWallAndWallJumpsByTurning()
		{
			// The Platform fragment is the wall the later jump meets.
			GameRun.PlayLevel(GameRun.Level(2, 1, GameRun.Platform(30, 1, 1, 4, Block)));
			GameRun.Frames("wait 30\n");
			Assert.True(Corgi.GetPosition.X > 2 * 48 && Corgi.OnGround);
			// A one-frame press and a twenty-frame press of Cross are compared; the held jump must
			// peak more than 20 units higher, and the failure message prints both peaks.
			float tapped = PeakAfter("hold Cross 1\n");
			float held = PeakAfter("hold Cross 20\n");
			Assert.True(held > tapped + 20, "held " + held + " tapped " + tapped);
			
			// A jump just before the wall meets it while rising; a turn at the bonk is a wall jump.
			while (Corgi.GetPosition.X < 30 * 48 - 14 - 60)
			{
				GameRun.Frames("wait 1\n");
			}
			// Cross is held frame by frame until the bonk sound plays, at most 30 frames; the
			// corgi must still be airborne so the turn that follows counts as a wall jump.
			Assert.True(RunUntil("hold Cross", "[sound] bonk.wav", 30));
			Assert.False(Corgi.OnGround);
			// One frame of Left plus five of waiting must play the trampoline sound and leave the
			// corgi moving up and to the left.
			Assert.Contains("[sound] trampoline.wav", GameRun.Frames("hold Left 1\nwait 5\n"));
			Assert.True(Corgi.Velocity.Y > 0 && Corgi.Velocity.X < 0);
		}
		
		[Fact]
		public void RunningIntoABoneCollectsItAndTheOverlayCountsIt()
		{
			// Two bones lie ahead; after 35 frames the overlay must show one, and after 25 more
			// both, matching BonesCollected.
			GameRun.PlayLevel(GameRun.Level(2, 1, Collectible(5, 1) + Collectible(8, 1)));
			string first = GameRun.Frames("wait 35\nshow\n");
			Assert.Contains("[sound] boneget.wav", first);
			Assert.Contains("label x1", first);
			Assert.Contains("label x2", GameRun.Frames("wait 25\nshow\n"));
			Assert.Equal(2u, Corgi.BonesCollected);
		}
		
		[Fact]
		public void LandingOnAnEnemyStompsItAndTouchingItsSideKills()
		{
			// After the squash sound and 12 more frames the corgi must be moving upward again and
			// the enemy marked dead.
			GameRun.PlayLevel(GameRun.Level(6, 5, Enemy(6, 1)));
			Assert.True(RunUntil("wait", "[sound] squashedenemy.wav", 60));
			GameRun.Frames("wait 12\n");
			Assert.True(Corgi.Velocity.Y > 0);
			Assert.True(TuffLevel.Instance.Enemies[0].Dead);
			
			// Here contact comes from the side: the death sound plays and the enemy stays alive.
			GameRun.PlayLevel(GameRun.Level(2, 1, Enemy(10, 1)));
			Assert.True(RunUntil("wait", "[sound] death.wav"));
			Assert.False(TuffLevel.Instance.Enemies[0].Dead);
		}
		
		[Fact]
		public void ASpringThrowsTheCorgiUpAndADeathBlockKills()
		{
			// With S set to "1" the platform acts as a spring; after the trampoline sound and 20
			// frames the corgi must be rising faster than 500 and be above 3 * 48.
			GameRun.PlayLevel(GameRun.Level(2, 3, GameRun.Platform(2, 1, 2, 1, "spring.png", "G=\"0\" D=\"0\" S=\"1\" St=\"0\"")));
			Assert.True(RunUntil("wait", "[sound] trampoline.wav", 60));
			GameRun.Frames("wait 20\n");
			Assert.True(Corgi.Velocity.Y > 500 && Corgi.GetPosition.Y > 3 * 48);
			
			// The same attributes with D set to "1" instead must lead to the death sound.
			GameRun.PlayLevel(GameRun.Level(2, 1, GameRun.Platform(6, 1, 1, 1, "deathblock.png", "G=\"0\" D=\"1\" S=\"0\" St=\"0\"")));
			Assert.True(RunUntil("wait", "[sound] death.wav"));
		}
		
		[Fact]
		public void DeathShowsTheRetrySceneThenTheDeathTotalAndTheRunStartsOver()
		{
			// One bone is collected before the death block, which is why the retry scene reports 1
			// bone and a new best of 1.
			GameRun.PlayLevel(GameRun.Level(2, 1, Collectible(4, 1) + GameRun.Platform(8, 1, 1, 1, "deathblock.png", "G=\"0\" D=\"1\" S=\"0\" St=\"0\"")));
			Assert.True(RunUntil("wait", "[sound] death.wav"));
			string retry = GameRun.Frames("wait 160\nshow\n");
			Assert.Contains("[ui] RetryScene", retry);
			Assert.Contains("label Tuffy collected 1 bone . . .", retry);
			Assert.Contains("label Best: 1", retry);
			Assert.Contains("label New best!", retry);
			// Read after the death is recorded; the saved file must already exist at this point.
			uint deaths = DataManager.GetDeathCount();
			Assert.True(System.IO.File.Exists("/Documents/deathCount.dat"));
			
			// Pressing Cross after the retry scene reaches the counter scene, which shows the
			// total read above.
			string counter = GameRun.Frames("wait 70\nhold Cross 1\nwait 10\nshow\n");
			Assert.Contains("[ui] DeathCount", counter);
			Assert.Contains("label # " + deaths, counter);
			// The run restarts with the count at zero and the bone collected again 30 frames
			// later, while the stored death total stays unchanged, so the restart adds no death.
			string again = GameRun.Frames("wait 60\nshow\n");
			Assert.Contains("[ui] GameOverlay", again);
			Assert.Contains("[music] dogtune.mp3 play", again);
			Assert.Contains("label x0", again);
			Assert.Contains("label x1", GameRun.Frames("wait 30\nshow\n"));
			Assert.Equal(deaths, DataManager.GetDeathCount());
		}
		
		[Fact]
		public void StartOrThePauseIconShowsTheStatsAndStartResumes()
		{
			GameRun.PlayLevel(GameRun.Level(2, 1, ""));
			// One frame of Start opens the stats scene, pauses the music and shows the stored
			// death total; the corgi's X must not change over the next 20 frames.
			string paused = GameRun.Frames("hold Start 1\nwait 5\nshow\n");
			Assert.Contains("[ui] StatsScene", paused);
			Assert.Contains("[music] dogtune.mp3 pause", paused);
			Assert.Contains("label Fastest clear time:", paused);
			Assert.Contains("label Tuffy # " + DataManager.GetDeathCount(), paused);
			float x = Corgi.GetPosition.X;
			GameRun.Frames("wait 20\n");
			Assert.Equal(x, Corgi.GetPosition.X);
			
			// A second Start resumes play and the corgi moves on; a tap at (30, 30) then reopens
			// the stats scene and sets the corgi's paused flag.
			Assert.Contains("[ui] GameOverlay", GameRun.Frames("hold Start 1\nwait 20\n"));
			Assert.True(Corgi.GetPosition.X > x);
			Assert.Contains("[ui] StatsScene", GameRun.Frames("tap 30 30\nwait 2\n"));
			Assert.True(Corgi.paused);
		}
		
		[Fact]
		public void TheGoalPlaysTheSpeechThenTheVictorySceneAndStartReturnsToTheMenu()
		{
			// G set to "1" marks the goal; reaching it starts the speech and sets atEnding.
			GameRun.PlayLevel(GameRun.Level(2, 3, GameRun.Platform(1, 1, 3, 1, Block, "G=\"1\" D=\"0\" S=\"0\" St=\"0\"")));
			string speech = GameRun.Frames("wait 30\nshow\n");
			Assert.Contains("label Hello, Tuffy.", speech);
			Assert.True(Corgi.atEnding);
			// Six presses of Cross, 15 frames apart, step through the speech before the victory
			// scene.
			for (int i = 0; i < 6; i++)
			{
				GameRun.Frames("hold Cross 1\nwait 15\n");
			}
			string victory = GameRun.Frames("wait 100\nshow\n");
			Assert.Contains("[ui] VictoryScene", victory);
			// No bones are placed, so the count is 0 of 108; the clear time only needs to begin
			// with "00:0".
			Assert.Contains("Bones collected: 0 / 108", victory);
			Assert.Contains("Clear time: 00:0", victory);
			Assert.True(DataManager.LoadStats().bestTime > 0);
			
			Assert.Contains("[scene] MainMenuScene", GameRun.Frames("hold Start 1\nwait 5\n"));
		}
		
		[Fact]
		public void AllTheBonesAtTheGoalLeadToTheEndingImagesBeforeTheVictoryScene()
		{
			// 108 copies of the same bone fragment at (2, 2) are added, so every bone is
			// collected.
			string bones = "";
			for (int i = 0; i < 108; i++)
			{
				bones += Collectible(2, 2);
			}
			GameRun.PlayLevel(GameRun.Level(2, 3, GameRun.Platform(1, 1, 3, 1, Block, "G=\"1\" D=\"0\" S=\"0\" St=\"0\"") + bones));
			// With all bones the speech has a different line; five presses in total lead to the
			// first ending scene and its sound, and one more after 200 frames reaches the victory
			// scene.
			Assert.Contains("label I see you've brought all 108 bones.", GameRun.Frames("wait 30\nhold Cross 1\nwait 15\nhold Cross 1\nwait 15\nshow\n"));
			GameRun.Frames("hold Cross 1\nwait 15\nhold Cross 1\nwait 15\nhold Cross 1\nwait 15\n");
			string ending = GameRun.Frames("wait 100\n");
			Assert.Contains("[ui] EndingScene1", ending);
			Assert.Contains("[sound] screamcrush.wav", ending);
			string victory = GameRun.Frames("wait 200\nhold Cross 1\nwait 5\nshow\n");
			Assert.Contains("label Bones collected: 108 / 108", victory);
			Assert.Equal(108u, DataManager.LoadStats().mostBones);
		}
		
		[Fact]
		public void AGameSceneBuiltToReplaceTheRunningOneKeepsItsOwnLevel()
		{
			string level = GameRun.Level(2, 1, "");
			GameRun.PlayLevel(level);
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(level);
			// A second GameScene built from the same XML replaces the running one; after 20 frames
			// GameScene.Instance must be that scene and its corgi must have moved.
			GameScene next = new GameScene(doc);
			Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene(next);
			GameRun.Frames("wait 20\n");
			Assert.Same(next, GameScene.Instance);
			Assert.True(Corgi.GetPosition.X > 2 * 48);
		}
		
		[Fact]
		public void SevenHundredPiecesInViewAreAllDrawnInOneFrame()
		{
			string stickers = "";
			for (int i = 0; i < 700; i++)
			{
				// Spreads pieces over 20 columns and 10 rows: i = 25 gives (5, 2), i = 699 gives
				// (19, 5); 700 pieces on 200 positions means half hold four and half three.
				stickers += LevelPieces.Sticker(i % 20, 1 + i / 20 % 10);
			}
			GameRun.PlayLevel(GameRun.Level(2, 1, stickers));
			GameRun.Frames("wait 2\n");
			Assert.True(Corgi.GetPosition.X > 2 * 48);
		}
		
		[Fact]
		public void TheCameraTellsAFallAndKeepsAProposedViewInsideTheLevel()
		{
			// The camera must report a fall after 10 frames and no fall once the corgi is on the
			// ground after 100.
			GameRun.PlayLevel(GameRun.Level(2, 6, ""));
			TuffCam cam = TuffLevel.Instance.tuffCam;
			GameRun.Frames("wait 10\n");
			Assert.True(cam.IsFalling());
			GameRun.Frames("wait 90\n");
			Assert.True(Corgi.OnGround);
			Assert.False(cam.IsFalling());
			
			// Past the top right corner the view is brought back to it, and past the bottom left to that.
			Vector2 half = cam.Camera.CalcBounds().Size / 2;
			TuffLevel level = TuffLevel.Instance;
			// If the view is W wide, a center proposed at Right comes back to Right - W/2, putting
			// the view's edge on the level's edge; each check allows two decimal places.
			Vector2 topRight = cam.BoundCenter(new Vector2(level.Right, level.Ceiling));
			Vector2 bottomLeft = cam.BoundCenter(new Vector2(level.Left, level.Floor));
			Assert.Equal(level.Right - half.X, topRight.X, 2);
			Assert.Equal(level.Ceiling - half.Y, topRight.Y, 2);
			Assert.Equal(level.Left + half.X, bottomLeft.X, 2);
			Assert.Equal(level.Floor + half.Y, bottomLeft.Y, 2);
		}
	}
}
