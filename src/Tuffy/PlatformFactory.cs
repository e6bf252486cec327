using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Tuffy;
using ZalvoDor;

namespace Tuffy
{
	public static class PlatformFactory
	{
		/// <summary>
		/// Grid positions and sizes are in blocks; they are converted to pixels through the block
		/// size.
		/// </summary>
		public static GameObject MakeBlockedPlatform(int gridPosX, int gridPosY, int blocksWide, int blocksTall, 
			string singleBlockTexture, 
			bool usesLevelTileset, int textureBlocksWide, int textureBlocksTall,
			bool wallJumpable, float friction)
		{

			//INIT GENERAL-Y STUFF
			GameObject lol = new GameObject();
			// The object itself is hidden; its child sprites draw the platform.
			lol.Visible = false;
			Collider coll = lol.AddComponent<Collider>();
			LevelBlock levelBlock = lol.AddComponent<LevelBlock>();
			levelBlock.textureName = singleBlockTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;

			//CALC SIZE OF BOX
			float blockSize = VariablesToFiddleWith.blockSize; //pixel size for block
			float totalWidthPixels = blocksWide * blockSize;
			float totalHeightPixels = blocksTall * blockSize;
			// Box is anchored at the bottom-left corner: a block size of 32 and 3 by 2 blocks
			// gives 0 to 96 wide and 0 to 64 tall.
			coll.SetBoundingRectangle(new TuffRect(0, totalWidthPixels, 0, totalHeightPixels)); //set boundingbox size

			//tile a bunch of sprites to create visual of platform
			AddTiledSpriteTextureToObject(lol, singleBlockTexture, blocksWide,blocksTall,textureBlocksWide,textureBlocksTall);

			//weg go to where we're supposed to be
			lol.Position = new Vector2(gridPosX * blockSize, gridPosY * blockSize);
			lol.tag = "platform";
			lol.name = "platform";
			return lol;
		}

		/// <summary>
		/// Integer division drops any remainder, so a platform 5 blocks wide with a 2-block texture
		/// gets only 2 tiles. A zero texture size throws.
		/// </summary>
		public static void AddTiledSpriteTextureToObject(GameObject go, string singleBlockPlatformTexture, int blocksWide, int blocksTall, int textureBlocksWide, int textureBlocksTall)
		{
			int vertTiles = blocksTall / textureBlocksTall;
			int horzTiles = blocksWide / textureBlocksWide;
			for (int i = 0; i < vertTiles; i++) {
				for (int q = 0; q < horzTiles; q++) {

					float blockSize = VariablesToFiddleWith.blockSize;
					MIVEFENSpriteTile thing = ResourceManager.GetSprite (singleBlockPlatformTexture, 1, 1, false);
					thing.Quad.S = new Vector2 (blockSize * textureBlocksWide, blockSize * textureBlocksTall);
					// Tiles step by the texture size, so a texture larger than one block tiles
					// without overlap.
					thing.Position = new Vector2 (q * blockSize * textureBlocksWide, i * blockSize * textureBlocksTall);
					go.AddChild (thing);
				}
			}
		}

		public static GameObject MakePlatform(float posX, float posY, float boxLeft, float boxRight, float boxBottom, float boxTop, string platformTexture, string name, bool wallJumpable, float friction, bool usesLevelTileset)
		{

			MIVEFENSpriteTile thing = ResourceManager.GetSprite(platformTexture,1,1, false);

			//INIT GENERAL-Y STUFF
			GameObject lol = new GameObject();
			lol.Visible = false;
			Collider coll = lol.AddComponent<Collider>();
			LevelBlock levelBlock = lol.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;
			coll.SetBoundingRectangle(new TuffRect(boxLeft, boxRight, boxBottom, boxTop)); //set boundingbox size

			//position inside structure
			thing.Pivot = new Vector2(0,0);
			thing.Quad.S = new Vector2(boxRight - boxLeft, boxTop - boxBottom);
			thing.Position = new Vector2( boxLeft, boxBottom );

			lol.AddChild(thing);

			//weg go to where we're supposed to be
			lol.Position = new Vector2(posX, posY);
			lol.tag = "platform";
			lol.name = name;
			return lol;
		}

		public static GameObject MakeSpring(float posX, float posY, float boxLeft, float boxRight, float boxBottom, float boxTop, string platformTexture, string name, bool wallJumpable, float friction, bool usesLevelTileset)
		{

			// Spring sheet has 4 columns in one row.
			MIVEFENSpriteTile thing = ResourceManager.GetSprite(platformTexture, 4,1, false);

			//INIT GENERAL-Y STUFF
			GameObject lol = new GameObject();
			Collider coll = lol.AddComponent<Collider>();
			LevelBlock levelBlock = lol.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = usesLevelTileset;
			levelBlock.FrictionCoefficient = friction;
			levelBlock.WallJumpable = wallJumpable;
			coll.SetBoundingRectangle(new TuffRect(boxLeft, boxRight, boxBottom, boxTop)); //set boundingbox size

			//position inside structure
			thing.Pivot = new Vector2(0,0);
			// Sprite is twice the box height, so the art reaches above the collider.
			thing.Quad.S = new Vector2(boxRight - boxLeft, (boxTop - boxBottom)*2);
			thing.Position = new Vector2( boxLeft, boxBottom );

			lol.AddChild(thing);

			//weg go to where we're supposed to be
			lol.Position = new Vector2(posX, posY);
			lol.tag = "platform";
			lol.name = name;
			return lol;
		}

		public static GameObject MakeSlopedPlatform(Vector2 position, Vector2 pointOne, Vector2 pointTwo, string platformTexture, bool usesLevelTileset, string name, float friction)
		{
			MIVEFENSpriteTile thing = ResourceManager.GetSprite(platformTexture, 1, 1, false);

			GameObject lol = new GameObject();
			lol.Visible = false;
			// Dimensions come from the Collider found on the object after the slope collider and
			// its points are set, so the sprite size follows those points.
			SlopeCollider collider = lol.AddComponent<SlopeCollider>();
			SlopeLevelBlock levelBlock = lol.AddComponent<SlopeLevelBlock>();
			collider.PointOne = pointOne;
			collider.PointTwo = pointTwo;
			Collider basicCollider = lol.GetComponent<Collider>();
			LevelBlock basicLevelBlock = levelBlock;
			basicLevelBlock.FrictionCoefficient = friction;
			basicLevelBlock.textureName = platformTexture;
			basicLevelBlock.usesLevelTileset = usesLevelTileset;
			basicLevelBlock.WallJumpable = false;
			thing.Quad.S = new Vector2(basicCollider.Width(), basicCollider.Height());


			lol.AddChild(thing);

			//weg go to where we're supposed to be
			lol.Position = position;
			lol.tag = "slope";
			lol.name = name;
			return lol;
		}
		public static GameObject MakeGoalPlatform(Vector2 position, Vector2 size)
		{
			MIVEFENSpriteTile thing = ResourceManager.GetSprite("goal.png",1,1, false);

			GameObject lol = new GameObject();
			Collider coll = lol.AddComponent<Collider>();
			GoalBlock levelBlock = lol.AddComponent<GoalBlock>();
			levelBlock.FrictionCoefficient = 0;
			levelBlock.WallJumpable = false;
			// Box is centered horizontally on the position and rises from it: size 40 by 20 gives
			// -20 to 20 and 0 to 20.
			coll.SetBoundingRectangle(new TuffRect(-size.X/2, size.X/2, 0, size.Y)); //set boundingbox size

			//position inside structure
			thing.Quad.S = new Vector2(size.X, size.Y);
			thing.Position = new Vector2( -size.X/2, 0 );

			lol.AddChild(thing);

			//weg go to where we're supposed to be
			lol.Position = new Vector2(position.X, position.Y);
			lol.tag = "goal";
			lol.name = "goal";
			return lol;
		}

		public static GameObject MakeSkateboard(Vector2 position, Vector2 size, string platformTexture, string name, bool wallJumpable)
		{
			
			GameObject level = new GameObject();
			level.Visible = false;
			level.Position = position;
			MIVEFENSpriteTile thing = ResourceManager.GetSprite(platformTexture,1,1,false);
			thing.Quad.S = size;

			level.AddChild(thing);

			Skateboard skateboard = level.AddComponent<Skateboard>();
			skateboard.SetSize(size);
			skateboard.Sprite = thing;
			skateboard.SetXVel(0);
			level.tag = "skateboard";
			level.name = name;

			//add level block for wall jumping and feedback
			LevelBlock levelBlock = level.AddComponent<LevelBlock>();
			levelBlock.WallJumpable = wallJumpable;

			// Sprite is shifted left by half its width to center it on the object's position,
			// matching the centered layout.
			thing.Position = new Vector2(-size.X/2, 0);

			thing.Pivot = new Vector2(size.X/2, size.Y/2);

			return level;
		}

		public static GameObject MakeMovingPlatform(Vector2 pointOne, Vector2 pointTwo, Vector2 size, float speed, string platformTexture)
		{
			GameObject skateboard = new GameObject();

			MIVEFENSpriteTile thing = ResourceManager.GetSprite("movingblock.png",1,1, false);
			thing.Quad.S = new Vector2(size.X, size.Y);

			skateboard.AddChild(thing);

			MovingBlock movingComponent = skateboard.AddComponent<MovingBlock>();
			movingComponent.SetSize(size);
			movingComponent.Sprite = thing;
			// Last argument is passed as 0; the platform texture is stored on the level block,
			// while the sprite always uses the moving block image.
			movingComponent.SetTheStuff(pointOne, pointTwo, speed, 0);
			skateboard.tag = "moving";
			skateboard.name = "moving";

			LevelBlock levelBlock = skateboard.AddComponent<LevelBlock>();
			levelBlock.textureName = platformTexture;
			levelBlock.usesLevelTileset = false;
			levelBlock.WallJumpable = false;

			thing.Position = new Vector2(-size.X/2, 0);

			thing.Pivot = new Vector2(size.X/2, size.Y/2);

			return skateboard;


		}
			
	}

}
