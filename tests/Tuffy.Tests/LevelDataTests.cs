/*
 * Builds a hand-written XML level into a TuffLevel through a GameScene, writes it with
 * LevelData.OutputCurrentLevel, and restarts the game while keeping saved files. The saved file is
 * then read back and built again. Every piece is then found by its exact pixel position and its
 * kind, flags, size and texture are checked, along with the bounds, start and tileset. Finally the
 * rebuilt level is written again and must match the first write exactly.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Sce.PlayStation.Core;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// What LevelData writes is what TuffLevel builds: every kind of piece, its flags, sizes and
	/// positions in blocks of 48, and the level's bounds, start and tileset.
	/// </summary>
	public class LevelDataTests
	{
		/// <summary>
		/// Running to the menu first puts the game in the state in which a GameScene is normally
		/// built.
		/// </summary>
		private static void Build(XmlDocument level)
		{
			GameRun.Frames(GameRun.MenuFrames);
			// The scene builds its TuffLevel at once; no frame runs, so nothing moves.
			new GameScene(level);
		}
		
		/// <summary>
		/// Returns the single LevelBlock whose position equals (x, y). Assert.Null fails if a
		/// second block matches, and Assert.NotNull fails if none does. Exact float comparison
		/// works because every position here is a whole or half multiple of 48, such as 8.5 × 48 =
		/// 408.
		/// </summary>
		private static LevelBlock BlockAt(float x, float y)
		{
			LevelBlock found = null;
			foreach (Collider collider in TuffLevel.Instance.staticGeometry.PlatformList())
			{
				LevelBlock block = collider.gameObject.GetComponent<LevelBlock>();
				if (block != null && collider.gameObject.Position == new Vector2(x, y))
				{
					Assert.Null(found);
					found = block;
				}
			}
			Assert.NotNull(found);
			return found;
		}
		
		/// <summary>
		/// The block's collider size is in pixels, so a 3 by 2 piece measures 144 by 96.
		/// </summary>
		private static Vector2 SizeOf(LevelBlock block)
		{
			return block.gameObject.GetComponent<Collider>().Size();
		}
		
		[Fact]
		public void ALevelWrittenByLevelDataIsBuiltBackPieceForPieceAndWritesTheSame()
		{
			// The assertions below show that the first two numbers are the block position and the
			// next two the size in blocks. Each piece sets exactly one flag: G for goal, D for
			// death, S for spring and St for sticker. That way each kind is checked on its own.
			string pieces = GameRun.Platform(6, 3, 3, 2, "tilesets/grass/3x2rocks.png", "G=\"1\" D=\"0\" S=\"0\" St=\"0\"")
				+ GameRun.Platform(10, 1, 1, 1, "deathblock.png", "G=\"0\" D=\"1\" S=\"0\" St=\"0\"")
				+ GameRun.Platform(14, 1, 2, 1, "spring.png", "G=\"0\" D=\"0\" S=\"1\" St=\"0\"")
				+ GameRun.Platform(20, 4, 3, 2, "stickers/stickerRock3X2.png", "G=\"0\" D=\"0\" S=\"0\" St=\"1\"");
			// Half-block x positions check that fractions survive the round trip. The two flyers
			// differ in direction and flight distance, 4 across and 7 up and down.
			string enemies = LevelPieces.Enemy(8.5f, 1) + LevelPieces.Flyer(12, 5, false, 4) + LevelPieces.Flyer(25.5f, 3, true, 7);
			// Swapping the tileset for cave means the tileset read back must come from the file.
			string level = LevelPieces.Level(2.5f, 1, pieces, enemies, LevelPieces.Bone(5, 2) + LevelPieces.Bone(30, 6))
				.Replace("tileset=\"grass\"", "tileset=\"cave\"");
			XmlDocument source = new XmlDocument();
			source.LoadXml(level);
			
			GameRun.Start();
			Build(source);
			XmlDocument written = LevelData.OutputCurrentLevel("roundtrip");
			Assert.True(File.Exists("/Documents/roundtrip.level"));
			
			// keepSaves leaves /Documents/roundtrip.level in place while the first level's state
			// is discarded.
			GameRun.Start(keepSaves: true);
			Build(LevelData.GetLevelDoc("/Documents/roundtrip.level"));
			TuffLevel read = TuffLevel.Instance;
			
			// Left and Floor are 0, Right is 40 × 48 = 1920, and Ceiling is 12 × 48 = 576.
			Assert.Equal(new float[] { 0, 40 * 48, 0, 12 * 48 }, new float[] { read.Left, read.Right, read.Floor, read.Ceiling });
			// A start of (2.5, 1) in blocks becomes (120, 48) in pixels.
			Assert.Equal(new Vector2(2.5f * 48, 48), TuffLevel.playerStartPosition);
			Assert.Equal("cave", read.tileset);
			
			LevelBlock goal = BlockAt(6 * 48, 3 * 48);
			Assert.True(goal.goalBlock);
			Assert.Equal(new Vector2(3 * 48, 2 * 48), SizeOf(goal));
			Assert.Equal("tilesets/grass/3x2rocks.png", goal.textureName);
			LevelBlock death = BlockAt(10 * 48, 48);
			Assert.True(death.deathBlock);
			Assert.False(death.goalBlock);
			LevelBlock spring = BlockAt(14 * 48, 48);
			Assert.True(spring.springBlock);
			Assert.NotNull(spring.springSprite);
			Assert.Equal(new Vector2(2 * 48, 48), SizeOf(spring));
			LevelBlock sticker = BlockAt(20 * 48, 4 * 48);
			Assert.True(sticker.sticker);
			Assert.False(sticker.springBlock);
			Assert.Equal(new Vector2(3 * 48, 2 * 48), SizeOf(sticker));
			Assert.Equal("stickers/stickerRock3X2.png", sticker.textureName);
			// A block at the origin that is none of the four pieces must carry none of their
			// flags.
			Assert.False(BlockAt(0, 0).goalBlock || BlockAt(0, 0).deathBlock || BlockAt(0, 0).springBlock || BlockAt(0, 0).sticker);
			
			// Enemies come back in the order they were written: the walker first, then the two
			// flyers.
			List<Enemy> foes = read.Enemies;
			Assert.Equal(3, foes.Count);
			Assert.IsNotType<FlyingEnemy>(foes[0]);
			Assert.Equal(new Vector2(8.5f * 48, 48), foes[0].gameObject.Position);
			FlyingEnemy across = Assert.IsType<FlyingEnemy>(foes[1]);
			Assert.False(across.VerticalFlyer);
			Assert.Equal(4, across.FlightDistance);
			Assert.Equal(new Vector2(12 * 48, 5 * 48), across.gameObject.Position);
			FlyingEnemy upAndDown = Assert.IsType<FlyingEnemy>(foes[2]);
			Assert.True(upAndDown.VerticalFlyer);
			Assert.Equal(7, upAndDown.FlightDistance);
			Assert.Equal(new Vector2(25.5f * 48, 3 * 48), upAndDown.gameObject.Position);
			
			// Bones become collectibles in file order, each at its block position times 48.
			Assert.Equal(2, read.Collectibles.Count);
			Assert.Equal(new Vector2(5 * 48, 2 * 48), read.Collectibles[0].gameObject.Position);
			Assert.Equal(new Vector2(30 * 48, 6 * 48), read.Collectibles[1].gameObject.Position);
			
			// Written again, the level comes out exactly as it went in.
			Assert.Equal(written.OuterXml, LevelData.GetLevelXml().OuterXml);
		}
	}
}
