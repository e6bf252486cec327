/*
 * Builds one level from a level XML document, or an empty one for the editor, and then runs it.
 * Each constructor calls Begin, which sets the static Instance, the layers, the bounds and a new
 * QuadTree, then adds the pieces, and ends in Finish, which makes the corgi and hooks up the
 * camera, death flash, music and overlay. Blocks, springs, stickers and bones go into a scene
 * layer and into staticGeometry, while enemies go only into the action layer. After a death,
 * ShowDeathCounter shows the total, and a scheduled tick calls Restart one second later to reset
 * everything in place.
 */
using System.Collections.Generic;
using System.Xml;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using ZalvoDor;
using Scene = Sce.PlayStation.HighLevel.GameEngine2D.Scene;

namespace Tuffy
{
	/// <summary>
	/// One level, in play or in the editor: its bounds, its pieces in the static geometry, the
	/// enemies and bones, the corgi, the camera and the overlay. Positions in the level XML are in
	/// blocks, as LevelData writes them.
	/// </summary>
	public class TuffLevel
	{
		/// <summary>
		/// The level built last: Begin overwrites it on every construction, so only one level is
		/// reachable through it at a time.
		/// </summary>
		public static TuffLevel Instance;
		
		/// <summary>
		/// Static and in world units (blocks times blockSize); Finish puts the corgi here and
		/// Restart relies on the corgi's own reset.
		/// </summary>
		public static Vector2 playerStartPosition;
		
		private const string levelMusic = "dogtune.mp3";
		private const string sfxDeathJingle = "deathjingle.wav";
		/// <summary>
		/// Seconds, summed from the tick times the scheduler passes in, that the death total stays
		/// up before Restart runs.
		/// </summary>
		private const float deathCounterTime = 1.0f;
		
		/// <summary>
		/// World-unit bounds, Left and Right on X and Floor and Ceiling on Y; the same four values
		/// size the QuadTree and the camera bounds.
		/// </summary>
		public float Ceiling, Floor, Left, Right;
		public string tileset = "grass";
		public string levelName;
		
		public QuadTree staticGeometry;
		public List<Enemy> Enemies = new List<Enemy>();
		public List<Collectible> Collectibles = new List<Collectible>();
		
		private TuffNode background, action, tuffyLayer;
		public TuffNode foreground;
		public TheCorgi Tuffy;
		public TuffCam tuffCam;
		public TuffyUI.GameOverlay overlay;
		
		private MIVEFENSpriteTile deathFlash;
		private bool deathJinglePlayed;
		private TuffNode deathCounterNode;
		private float deathCounterTimer;
		
		public TuffLevel(TuffNode background, TuffNode action, TuffNode tuffyLayer, TuffNode foreground, Scene scene, TuffCam cam, XmlDocument levelDoc)
		{
			XmlElement root = levelDoc.DocumentElement;
			float blockSize = VariablesToFiddleWith.blockSize;
			// The root's four attributes are in blocks and must all parse, or float.Parse throws
			// and the level is never built; "bottom" becomes Floor and "top" becomes Ceiling. With
			// a blockSize of b, right="40" gives a Right of 40b.
			Begin(background, action, tuffyLayer, foreground, cam,
				float.Parse(root.GetAttribute("left")) * blockSize, float.Parse(root.GetAttribute("right")) * blockSize,
				float.Parse(root.GetAttribute("bottom")) * blockSize, float.Parse(root.GetAttribute("top")) * blockSize);
			// Without the attribute the tileset stays "grass".
			if (root.HasAttribute("tileset"))
			{
				tileset = root.GetAttribute("tileset");
			}
			playerStartPosition = LevelData.GetVector2ByName("startPos", root) * blockSize;
			
			// The flags are tested in this order, so a platform with several set becomes only the
			// first: sticker (St), spring (S), death (D), else a plain block that is a goal when G
			// is "1". Springs and death blocks ignore the size and texture.
			foreach (XmlElement platform in root.GetElementsByTagName("platform"))
			{
				Vector2 position = LevelData.GetVector2ByName("P", platform) * blockSize;
				// Unlike the position, the size stays in blocks and is rounded to whole blocks
				// below, so S of 2.6 by 1 gives a 3 by 1 piece.
				Vector2 size = LevelData.GetVector2ByName("S", platform);
				string texture = platform.GetAttribute("texture");
				if (platform.GetAttribute("St") == "1")
				{
					MakeSticker(position, texture, (int)System.Math.Round(size.X), (int)System.Math.Round(size.Y));
				}
				else if (platform.GetAttribute("S") == "1")
				{
					Make2x1SpringBlock(position);
				}
				else if (platform.GetAttribute("D") == "1")
				{
					Make1x1DeathBlock(position.X, position.Y);
				}
				else
				{
					MakeBlock(position, (int)System.Math.Round(size.X), (int)System.Math.Round(size.Y), platform.GetAttribute("G") == "1", texture, false);
				}
			}
			
			// Every enemy gets the same 120 by 104 size and cat sheet. F="1" makes a flyer, V="1"
			// makes it fly vertically, and D is passed on as read, not scaled by blockSize; D must
			// parse for flyers.
			foreach (XmlElement enemy in root.GetElementsByTagName("enemy"))
			{
				Vector2 position = LevelData.GetVector2ByName("P", enemy) * blockSize;
				if (enemy.GetAttribute("F") == "1")
				{
					MakeFlyingEnemy(position, new Vector2(120.0f, 104.0f), "newsTuff/catGridBig.png", enemy.GetAttribute("V") == "1", float.Parse(enemy.GetAttribute("D")));
				}
				else
				{
					MakeEnemy(position, new Vector2(120.0f, 104.0f), "newsTuff/catGridBig.png");
				}
			}
			
			foreach (XmlElement collectible in root.GetElementsByTagName("collectible"))
			{
				MakeCollectible(LevelData.GetVector2ByName("P", collectible) * blockSize, new Vector2(Collectible.graphicWidth, Collectible.graphicHeight), "newsTuff/collectibone.png");
			}
			
			Finish(scene);
		}
		
		/// <summary>
		/// Numbered levels are read from the included level folder as level1.level, level2.level...
		/// </summary>
		public TuffLevel(int levelNum, TuffNode background, TuffNode action, TuffNode tuffyLayer, TuffNode foreground, Scene scene, TuffCam cam)
			: this(background, action, tuffyLayer, foreground, scene, cam, LevelData.GetLevelDoc("/Application/assets/data/levels/level" + levelNum + ".level"))
		{
		}
		
		/// <summary>
		/// An empty level of the given size in blocks, for the editor.
		/// </summary>
		public TuffLevel(string name, int width, int height, TuffNode background, TuffNode action, TuffNode tuffyLayer, TuffNode foreground, Scene scene, TuffCam cam)
		{
			// Bounds run from 0 to width by height blocks, no pieces are added, and the start sits
			// two blocks in from the lower left; only this constructor sets levelName.
			float blockSize = VariablesToFiddleWith.blockSize;
			Begin(background, action, tuffyLayer, foreground, cam, 0, width * blockSize, 0, height * blockSize);
			levelName = name;
			playerStartPosition = new Vector2(blockSize * 2, blockSize * 2);
			Finish(scene);
		}
		
		private void Begin(TuffNode background, TuffNode action, TuffNode tuffyLayer, TuffNode foreground, TuffCam cam, float left, float right, float floor, float ceiling)
		{
			// Set first: the enemies and bones built below add themselves to this level.
			Instance = this;
			this.background = background;
			this.action = action;
			this.tuffyLayer = tuffyLayer;
			this.foreground = foreground;
			tuffCam = cam;
			Left = left;
			Right = right;
			Floor = floor;
			Ceiling = ceiling;
			// A new, empty tree on every construction, so this level's pieces never share a tree
			// with an earlier level's.
			staticGeometry = new QuadTree(Left, Right, Floor, Ceiling);
		}
		
		/// <summary>
		/// Adds the corgi, the camera's follow and the death flash, then starts the level's music and,
		/// in play, the overlay.
		/// </summary>
		private void Finish(Scene scene)
		{
			// The collider is configured only the first time, so a camera reused across levels
			// keeps the one it got first.
			if (tuffCam.visibleAreaCollider == null)
			{
				tuffCam.ConfigureCollider(tuffCam.Camera);
			}
			
			GameObject corgiObject = new GameObject("tuffy");
			corgiObject.Position = playerStartPosition;
			// A 4 by 4 sheet; the animations below use frames 0 to 11.
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite("corgi.png", 4, 4);
			sprite.Quad.S = new Vector2(TheCorgi.playerWidth, TheCorgi.playerHeight);
			// Moving the sprite left by half its width makes the GameObject's position the corgi's
			// bottom centre; the pivot is the sprite's middle.
			sprite.Position = new Vector2(-TheCorgi.playerWidth / 2, 0);
			sprite.Pivot = new Vector2(TheCorgi.playerWidth / 2, TheCorgi.playerHeight / 2);
			sprite.AddAnimation("idle", new int[]{ 0 }, 10);
			sprite.AddAnimation("walk", new int[]{ 1, 2, 3, 4 }, 10);
			sprite.AddAnimation("falling", new int[]{ 5 }, 10);
			sprite.AddAnimation("minJump", new int[]{ 6 }, 10);
			sprite.AddAnimation("boostJump", new int[]{ 7 }, 10);
			sprite.AddAnimation("flutter", new int[]{ 8, 9 }, 10);
			sprite.AddAnimation("bonked", new int[]{ 10 }, 10);
			sprite.AddAnimation("dead", new int[]{ 11 }, 10);
			corgiObject.AddChild(sprite);
			tuffyLayer.AddChild(corgiObject);
			
			// The overlay exists before the corgi, whose first update reads it.
			overlay = new TuffyUI.GameOverlay();
			Tuffy = corgiObject.AddComponent<TheCorgi>();
			Tuffy.sprite = sprite;
			corgiObject.ScheduleComponent(Tuffy);
			
			tuffCam.Target = corgiObject;
			tuffCam.corgi = Tuffy;
			// The camera is bounded by the same rectangle as the QuadTree.
			tuffCam.SetBounds(new TuffRect(Left, Right, Floor, Ceiling));
			// The editor's d-pad camera schedules itself; the follow camera does not.
			if (tuffCam.gameObject.updatingComponents == null || !tuffCam.gameObject.updatingComponents.Contains(tuffCam))
			{
				tuffCam.gameObject.ScheduleComponent(tuffCam);
			}
			
			deathFlash = ResourceManager.GetSprite("deathflash.png", 1, 1);
			// Sized to the camera view as it is at this point; ShowDeathFlash recentres it but
			// never resizes it.
			deathFlash.Quad.S = tuffCam.Camera.CalcBounds().Size;
			deathFlash.Visible = false;
			background.AddChild(deathFlash);
			
			// Music starts in the editor too; only a GameScene shows the overlay as its UI.
			MusicSystem.Instance.PlayNoClobber(levelMusic, true);
			if (scene is GameScene)
			{
				UISystem.SetScene(overlay);
			}
		}
		
		/// <summary>
		/// Every block, spring, sticker and bone passes through here; Restart later walks this tree
		/// to reset the LevelBlocks among them.
		/// </summary>
		public void AddPlatform(Collider col)
		{
			staticGeometry.InsertCollider(col);
		}
		
		/// <summary>
		/// Takes the piece out of the static geometry and the scene, and destroys it.
		/// </summary>
		public void RemovePlatformComplete(Collider col)
		{
			// Out of the tree first, so no later query returns it, then detached if it has a
			// parent, then destroyed.
			staticGeometry.RemoveCollider(col);
			if (col.gameObject.Parent != null)
			{
				col.gameObject.Parent.RemoveChild(col.gameObject, true);
			}
			col.gameObject.Destroy();
		}
		
		public void RemoveStickerComplete(Collider col)
		{
			RemovePlatformComplete(col);
		}
		
		/// <summary>
		/// The position arrives in world units and is turned back into whole blocks for the
		/// factory, so blocks always sit on the grid. Math.Round rounds halves to even: 2.5 blocks
		/// becomes 2 and 3.5 becomes 4. The returned LevelBlock lets callers set flags after the
		/// block is already placed.
		/// </summary>
		private LevelBlock MakeBlock(Vector2 position, int width, int height, bool isGoal, string texture, bool usesLevelTileset)
		{
			GameObject block = PlatformFactory.MakeBlockedPlatform(
				(int)System.Math.Round(position.X / VariablesToFiddleWith.blockSize), (int)System.Math.Round(position.Y / VariablesToFiddleWith.blockSize),
				width, height, texture, usesLevelTileset, width, height, true, 1.0f);
			LevelBlock levelBlock = block.GetComponent<LevelBlock>();
			levelBlock.goalBlock = isGoal;
			action.AddChild(block);
			AddPlatform(block.GetComponent<Collider>());
			return levelBlock;
		}
		
		public void Make1x1Block(Vector2 position, bool isGoal, string texture, bool usesLevelTileset)
		{
			MakeBlock(position, 1, 1, isGoal, texture, usesLevelTileset);
		}
		
		public void Make3x1Block(Vector2 position, bool isGoal, string texture)
		{
			MakeBlock(position, 3, 1, isGoal, texture, false);
		}
		
		public void Make3x2Block(Vector2 position, bool isGoal, string texture)
		{
			MakeBlock(position, 3, 2, isGoal, texture, false);
		}
		
		public void Make1x1DeathBlock(float x, float y)
		{
			// The death flag is set after the block is already in the action layer and the tree.
			MakeBlock(new Vector2(x, y), 1, 1, false, "deathblock.png", false).deathBlock = true;
		}
		
		public void Make2x1SpringBlock(Vector2 position)
		{
			float blockSize = VariablesToFiddleWith.blockSize;
			// Unlike MakeBlock, the world position goes to the factory as it is, with no rounding
			// to blocks.
			GameObject spring = PlatformFactory.MakeSpring(position.X, position.Y, 0, blockSize * 2, 0, blockSize, "spring.png", "spring", false, 1.0f, false);
			LevelBlock levelBlock = spring.GetComponent<LevelBlock>();
			levelBlock.springBlock = true;
			// The factory's first child must be the sprite, or this cast throws.
			levelBlock.springSprite = (MIVEFENSpriteTile)spring.Children[0];
			levelBlock.springSprite.AddAnimation("spring", new int[]{ 1, 2, 3, 0 }, 15);
			// Of the blocks made here, only springs get their LevelBlock scheduled.
			spring.ScheduleComponent(levelBlock);
			action.AddChild(spring);
			AddPlatform(spring.GetComponent<Collider>());
		}
		
		/// <summary>
		/// Stickers are decoration: they sit in the background and nothing collides with them.
		/// </summary>
		public void MakeSticker(Vector2 position, string texture, int width, int height)
		{
			// The same grid rounding as MakeBlock, but the sticker goes into the background layer;
			// it still enters staticGeometry, so RemoveStickerComplete finds it there.
			GameObject sticker = PlatformFactory.MakeBlockedPlatform(
				(int)System.Math.Round(position.X / VariablesToFiddleWith.blockSize), (int)System.Math.Round(position.Y / VariablesToFiddleWith.blockSize),
				width, height, texture, false, width, height, false, 0.0f);
			sticker.GetComponent<LevelBlock>().sticker = true;
			background.AddChild(sticker);
			AddPlatform(sticker.GetComponent<Collider>());
		}
		
		public void MakeEnemy(Vector2 position, Vector2 size, string texture)
		{
			// The enemy goes into the action layer only: neither into staticGeometry nor into
			// Enemies here.
			action.AddChild(EnemyFactory.MakeNewEnemy(position, size, texture));
		}
		
		public void MakeFlyingEnemy(Vector2 position, Vector2 size, string texture, bool isVertical, float distance)
		{
			GameObject enemy = EnemyFactory.MakeNewFlyingEnemy(position, size, texture);
			FlyingEnemy flyingEnemy = enemy.GetComponent<FlyingEnemy>();
			flyingEnemy.VerticalFlyer = isVertical;
			flyingEnemy.FlightDistance = distance;
			action.AddChild(enemy);
		}
		
		public void MakeCollectible(Vector2 position, Vector2 size, string texture)
		{
			GameObject bone = new GameObject("bone");
			bone.Position = position;
			// A 4 by 1 sheet whose four frames form the sparkle loop.
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(texture, 4, 1);
			sprite.Quad.S = size;
			sprite.AddAnimation("sparkle", new int[]{ 0, 1, 2, 3 }, 10);
			bone.AddChild(sprite);
			Collectible collectible = bone.AddComponent<Collectible>();
			collectible.sprite = sprite;
			action.AddChild(bone);
			// The Collectible's own collider goes into the tree, which is how Restart's walk over
			// the tree reaches bones too; having no LevelBlock, they are skipped there.
			AddPlatform(collectible.Collider);
		}
		
		public void PauseGame()
		{
			Tuffy.paused = true;
			FrameFreezer.Pause();
			MusicSystem.Instance.Pause();
		}
		
		public void UnpauseGame()
		{
			Tuffy.paused = false;
			FrameFreezer.Unpause();
			MusicSystem.Instance.Resume();
			// Puts the overlay back as the UI scene, whatever was shown during the pause.
			UISystem.SetScene(overlay);
		}
		
		public void UpdateBoneCounter(uint bones)
		{
			// A count of 7 shows as "x7".
			overlay.Bones = "x" + bones;
		}
		
		public void ShowDeathFlash()
		{
			// Centres the flash on the camera: a centre of (480, 272) and a size of (960, 544)
			// place it at (0, 0).
			deathFlash.Position = tuffCam.Camera.Center - deathFlash.Quad.S / 2.0f;
			deathFlash.Visible = true;
		}
		
		public void RemoveDeathFlash()
		{
			deathFlash.Visible = false;
		}
		
		public void MoveDeathFlashToForeground()
		{
			// The flash must still have a parent, or this line throws; a second call just takes it
			// out of foreground and puts it back.
			deathFlash.Parent.RemoveChild(deathFlash, false);
			foreground.AddChild(deathFlash);
		}
		
		public void PlayDeathJingle()
		{
			// One jingle per life; Restart clears the flag.
			if (!deathJinglePlayed)
			{
				deathJinglePlayed = true;
				AudioManager.PlaySound(sfxDeathJingle);
			}
		}
		
		/// <summary>
		/// Shows the death total, then starts the run over in place once it has been seen. Every
		/// caller starts over in place, so the flag changes nothing.
		/// </summary>
		public void ShowDeathCounter(bool newScene)
		{
			TuffyUI.DeathCount deathCount = new TuffyUI.DeathCount();
			deathCount.SetDeathNum(DataManager.GetDeathCount());
			UISystem.SetScene(deathCount);
			
			// A second death during the wait restarts the one-second count, and because the node
			// is already set, no second tick is scheduled.
			deathCounterTimer = 0;
			if (deathCounterNode == null)
			{
				deathCounterNode = new TuffNode();
				Scheduler.Instance.Schedule(deathCounterNode, TickDeathCounter, 0.0f, false, 1);
			}
		}
		
		private void TickDeathCounter(float t)
		{
			// With ticks of 1/60 s, Restart comes after about 60 of them.
			deathCounterTimer += t;
			if (deathCounterTimer < deathCounterTime)
			{
				return;
			}
			// Unscheduled and cleared before Restart, so the next death schedules a fresh node.
			Scheduler.Instance.UnscheduleAll(deathCounterNode);
			deathCounterNode = null;
			Restart();
		}
		
		private void Restart()
		{
			Tuffy.Reset();
			foreach (Enemy e in Enemies)
			{
				e.Reset();
			}
			foreach (Collectible c in Collectibles)
			{
				c.Reset();
			}
			foreach (Collider col in staticGeometry.PlatformList())
			{
				// Only pieces with a LevelBlock are reset; bones were reset above.
				LevelBlock block = col.gameObject.GetComponent<LevelBlock>();
				if (block != null)
				{
					block.Reset();
				}
			}
			deathJinglePlayed = false;
			RemoveDeathFlash();
			// The bone counter is set straight to zero rather than recounted.
			UpdateBoneCounter(0);
			UISystem.SetScene(overlay);
			MusicSystem.Instance.PlayNoClobber(levelMusic, true);
		}
	}
}
