/*
 * Builds enemy game objects: each gets a sprite child from ResourceManager, stretched to the
 * requested size, plus an Enemy-derived component that holds that sprite, the "enemy" tag and a
 * set of named frame animations. Ground enemies get a horizontally flipped sprite with walk,
 * crumble, dead and assemble animations. Flying enemies get a FlyingEnemy component with walk and
 * stunned animations. Both methods return the finished object to the caller.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;

namespace Tuffy
{
    public static class EnemyFactory
    {
        public static GameObject MakeNewEnemy(Vector2 position, Vector2 size, string texture)
        {	

            GameObject enemy = new GameObject();
            enemy.Position = position;

                                                            
			MIVEFENSpriteTile sprite = ResourceManager.GetSprite(texture, 7, 3, false);
			sprite.Quad.S = size;
			enemy.AddChild(sprite);
			
            
            // The component keeps a reference to the same sprite that was added as a child, so it
            // can switch animations on it later.
            Enemy e = enemy.AddComponent<Enemy>();
			e.Sprite = sprite;
            
            enemy.tag = "enemy";
            
            // The sprite is shifted left by half its width, so the object's position marks the
            // sprite's bottom centre; the pivot sits at the sprite's middle. For size (64, 48)
            // this gives position (-32, 0) and pivot (32, 24).
            sprite.Position = new Vector2(-size.X / 2f, 0);
            sprite.Pivot = new Vector2(size.X / 2, size.Y / 2);       
            sprite.FlipU = true;
			
			sprite.AddAnimation("walk", new int[]{14, 15, 16, 17}, 16f);
			// Crumble plays frames 7 to 13, holds frame 0 for seven entries, then counts 1 to 6
			// and holds 6. Assemble repeats that 0 to 6 count with a longer hold on 6.
			int[] crumbleFrames = {7, 8, 9, 10, 11, 12, 13, 0, 0, 0, 0, 0, 
				0, 0, 1, 2, 3, 4, 5, 6, 6, 6, 6};
			sprite.AddAnimation("crumble", crumbleFrames, 10f);
            sprite.AddAnimation("dead", new int[]{ 0 }, 10);
			int[] assembleFrames = {0, 1, 2, 3, 4, 5, 6, 6, 6, 6, 
							  6, 6, 6, 6, 6, 6, 6, 6, 6};
			sprite.AddAnimation("assemble", assembleFrames, 10f);

            return enemy;
        }

        public static GameObject MakeNewFlyingEnemy(Vector2 position, Vector2 size, string texture)
        {	
            GameObject enemy = new GameObject();
            enemy.Position = position;
            
            
            MIVEFENSpriteTile sprite = ResourceManager.GetSprite(texture, 4, 2, false);
            sprite.Quad.S = size;
            enemy.AddChild(sprite);
            
            // The FlyingEnemy component is stored through an Enemy variable, so only Enemy members
            // such as Sprite are set here. Unlike the ground enemy, this sprite is not flipped.
            Enemy e = enemy.AddComponent<FlyingEnemy>();
            e.Sprite = sprite;
            
            enemy.tag = "enemy";
            
            sprite.AddAnimation("walk", new int[]{ 4, 5, 6, 7}, 5f);
            sprite.AddAnimation("stunned", new int[]{0, 1, 2, 3 }, 7f);
            
            sprite.Position = new Vector2(-size.X / 2f, 0);
            sprite.Pivot = new Vector2(size.X / 2, size.Y / 2);     
            
            return enemy;
        }
    }
}
