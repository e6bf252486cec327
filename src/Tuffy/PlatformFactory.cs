/*
 * Builds ready-made level objects: block and tiled platforms, springs, slopes, the goal,
 * skateboards and moving platforms. Each factory creates a GameObject and attaches collision or
 * motion components plus a LevelBlock or subtype carrying texture, friction and wall-jump
 * settings. It then adds sprites as children placed in the object's local space, and finally sets
 * the world position, a tag naming the kind of object, and a name. Collision boxes are given in
 * left, right, bottom, top order.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Tuffy;
using ZalvoDor;

namespace Tuffy
{
	public static class PlatformFactory
	{
		/// <summary>
		/// Positions and sizes are in grid blocks: with a block size of 16 pixels, a platform at
		/// grid (3, 2) that is 4 blocks wide and 2 tall gets a box from 0 to 64 across and 0 to 32
		/// up, and a world position of (48, 32).
		/// </summary>
		public static GameObject MakeBlockedPlatform(int gridPosX, int gridPosY, int blocksWide, int blocksTall, 
			string singleBlockTexture, 
			bool usesLevelTileset, int textureBlocksWide, int textureBlocksTall,
			bool wallJumpable, float friction)
		{

			//INIT GENERAL-Y STUFF
			GameObject platform = new GameObject();
			platform.Visible = false;
			Collider coll = platform.AddComponent<Collider>();
			LevelBlock levelBlock = platform.AddComponent<LevelBlock>();
			levelBlock.textureName = singleBlockTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;

			//CALC SIZE OF BOX
			float blockSize = VariablesToFiddleWith.blockSize; //pixel size for block
			float totalWidthPixels = blocksWide * blockSize;
			float totalHeightPixels = blocksTall * blockSize;
			// The box is anchored at the object's origin and extends right and up; the tile
			// sprites below are laid out from the same origin.
			coll.SetBoundingRectangle(new TuffRect(0, totalWidthPixels, 0, totalHeightPixels)); //set boundingbox size

			//tile a bunch of sprites to create visual of platform
			AddTiledSpriteTextureToObject(platform, singleBlockTexture, blocksWide,blocksTall,textureBlocksWide,textureBlocksTall);

			//weg go to where we're supposed to be
			platform.Position = new Vector2(gridPosX * blockSize, gridPosY * blockSize);
			platform.tag = "platform";
			platform.name = "platform";
			return platform;
		}

		/// <summary>
		/// Tiles step by the texture size in blocks, and integer division drops leftover blocks: 5
		/// blocks wide with a 2-block texture gives 2 columns covering 4 blocks. A
		/// textureBlocksWide or textureBlocksTall of zero makes the integer division throw.
		/// </summary>
		public static void AddTiledSpriteTextureToObject(GameObject go, string singleBlockPlatformTexture, int blocksWide, int blocksTall, int textureBlocksWide, int textureBlocksTall)
		{
			int vertTiles = blocksTall / textureBlocksTall;
			int horzTiles = blocksWide / textureBlocksWide;
			for (int i = 0; i < vertTiles; i++) {
				for (int q = 0; q < horzTiles; q++) {

					float blockSize = VariablesToFiddleWith.blockSize;
					// A fresh sprite is fetched for each tile, so every tile is its own child of
					// the object.
					MIVEFENSpriteTile sprite = ResourceManager.GetSprite (singleBlockPlatformTexture, 1, 1, false);
					sprite.Quad.S = new Vector2 (blockSize * textureBlocksWide, blockSize * textureBlocksTall);
					// Tiles step by the texture size, so a texture larger than one block tiles
					// without overlap.
					sprite.Position = new Vector2 (q * blockSize * textureBlocksWide, i * blockSize * textureBlocksTall);
					go.AddChild (sprite);
				}
			}
		}

		/// <summary>
		/// Box edges are local to (posX, posY), and the single sprite is sized to cover exactly
		/// that box.
		/// </summary>
		public static GameObject MakePlatform(float posX, float posY, float boxLeft, float boxRight, float boxBottom, float boxTop, string platformTexture, string name, bool wallJumpable, float friction, bool usesLevelTileset)
		{

			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(platformTexture,1,1, false);

			//INIT GENERAL-Y STUFF
			GameObject platform = new GameObject();
			platform.Visible = false;
			Collider coll = platform.AddComponent<Collider>();
			LevelBlock levelBlock = platform.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;
			coll.SetBoundingRectangle(new TuffRect(boxLeft, boxRight, boxBottom, boxTop)); //set boundingbox size

			//position inside structure
			sprite.Pivot = new Vector2(0,0);
			sprite.Quad.S = new Vector2(boxRight - boxLeft, boxTop - boxBottom);
			sprite.Position = new Vector2( boxLeft, boxBottom );

			platform.AddChild(sprite);

			//weg go to where we're supposed to be
			platform.Position = new Vector2(posX, posY);
			platform.tag = "platform";
			platform.name = name;
			return platform;
		}

		public static GameObject MakeSpring(float posX, float posY, float boxLeft, float boxRight, float boxBottom, float boxTop, string platformTexture, string name, bool wallJumpable, float friction, bool usesLevelTileset)
		{

			// Unlike MakePlatform, the texture is requested as 4 frames across, and the object is
			// left visible.
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(platformTexture, 4,1, false);

			//INIT GENERAL-Y STUFF
			GameObject platform = new GameObject();
			Collider coll = platform.AddComponent<Collider>();
			LevelBlock levelBlock = platform.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;
			coll.SetBoundingRectangle(new TuffRect(boxLeft, boxRight, boxBottom, boxTop)); //set boundingbox size

			//position inside structure
			sprite.Pivot = new Vector2(0,0);
			// The sprite is twice as tall as the collision box and starts at its bottom edge, so
			// the upper half of the image sits above the box: a box 8 high gives a sprite reaching
			// from boxBottom to boxBottom + 16.
			sprite.Quad.S = new Vector2(boxRight - boxLeft, (boxTop - boxBottom)*2);
			sprite.Position = new Vector2( boxLeft, boxBottom );

			platform.AddChild(sprite);

			//weg go to where we're supposed to be
			platform.Position = new Vector2(posX, posY);
			platform.tag = "platform";
			platform.name = name;
			return platform;
		}

		public static GameObject MakeSlopedPlatform(Vector2 position, Vector2 pointOne, Vector2 pointTwo, string platformTexture, bool usesLevelTileset, string name, float friction)
		{
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(platformTexture, 1, 1, false);

			GameObject platform = new GameObject();
			platform.Visible = false;
			SlopeCollider collider = platform.AddComponent<SlopeCollider>();
			SlopeLevelBlock levelBlock = platform.AddComponent<SlopeLevelBlock>();
			collider.PointOne = pointOne;
			collider.PointTwo = pointTwo;
			// The sprite takes its size from the Collider found on the object, read only after
			// PointOne and PointTwo have been assigned.
			Collider basicCollider = platform.GetComponent<Collider>();
			levelBlock.FrictionCoefficient = friction;
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.WallJumpable = false;
			sprite.Quad.S = new Vector2(basicCollider.Width(), basicCollider.Height());


			platform.AddChild(sprite);

			//weg go to where we're supposed to be
			platform.Position = position;
			platform.tag = "slope";
			platform.name = name;
			return platform;
		}
		/// <summary>
		/// The goal box is centred horizontally on the position and rises from it: size (20, 40)
		/// gives left -10, right 10, bottom 0, top 40, and the sprite is shifted by -10 to match.
		/// </summary>
		public static GameObject MakeGoalPlatform(Vector2 position, Vector2 size)
		{
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite("goal.png",1,1, false);

			GameObject platform = new GameObject();
			Collider coll = platform.AddComponent<Collider>();
			GoalBlock levelBlock = platform.AddComponent<GoalBlock>();
			levelBlock.FrictionCoefficient = 0;
			levelBlock.WallJumpable = false;
			coll.SetBoundingRectangle(new TuffRect(-size.X/2, size.X/2, 0, size.Y)); //set boundingbox size

			//position inside structure
			sprite.Quad.S = new Vector2(size.X, size.Y);
			sprite.Position = new Vector2( -size.X/2, 0 );

			platform.AddChild(sprite);

			//weg go to where we're supposed to be
			platform.Position = new Vector2(position.X, position.Y);
			platform.tag = "goal";
			platform.name = "goal";
			return platform;
		}

		public static GameObject MakeSkateboard(Vector2 position, Vector2 size, string platformTexture, string name, bool wallJumpable)
		{
			
			GameObject board = new GameObject();
			board.Visible = false;
			board.Position = position;
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(platformTexture,1,1,false);
			sprite.Quad.S = size;

			board.AddChild(sprite);

			// The Skateboard component receives the same size and sprite as the visual and starts
			// with zero horizontal velocity.
			Skateboard skateboard = board.AddComponent<Skateboard>();
			skateboard.SetSize(size);
			skateboard.Sprite = sprite;
			skateboard.SetXVel(0);
			board.tag = "skateboard";
			board.name = name;

			//add level block for wall jumping and feedback
			LevelBlock levelBlock = board.AddComponent<LevelBlock>();
			levelBlock.WallJumpable = wallJumpable;

			// Shifting left by half the width centres the sprite horizontally on the board's
			// position, with its base at the position's Y.
			sprite.Position = new Vector2(-size.X/2, 0);

			sprite.Pivot = new Vector2(size.X/2, size.Y/2);

			return board;
		}

		/// <summary>
		/// No world position is passed in; the moving component receives both endpoints and the
		/// speed instead.
		/// </summary>
		public static GameObject MakeMovingPlatform(Vector2 pointOne, Vector2 pointTwo, Vector2 size, float speed, string platformTexture)
		{
			GameObject movingPlatform = new GameObject();

			MIVEFENSpriteTile sprite = ResourceManager.GetSprite("movingblock.png",1,1, false);
			sprite.Quad.S = new Vector2(size.X, size.Y);

			movingPlatform.AddChild(sprite);

			MovingBlock movingComponent = movingPlatform.AddComponent<MovingBlock>();
			movingComponent.SetSize(size);
			movingComponent.Sprite = sprite;
			// The platform starts at pointOne; the platform texture is stored on the level block,
			// while the sprite always uses the moving block image.
			movingComponent.SetTheStuff(pointOne, pointTwo, speed, 0);
			movingPlatform.tag = "moving";
			movingPlatform.name = "moving";

			// Wall jumping and the level tileset are always off for moving platforms, whatever the
			// caller passes.
			LevelBlock levelBlock = movingPlatform.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = false;
			levelBlock.WallJumpable = false;

			sprite.Position = new Vector2(-size.X/2, 0);

			sprite.Pivot = new Vector2(size.X/2, size.Y/2);

			return movingPlatform;


		}
			
	}

}
