/*
 * Extends SpriteTile with fields that MIVEFENSpriteRenderer fills each frame (tempTextureInfo,
 * temporaryPosition), with corner helpers rotated about the pivot, and with named frame
 * animations. AddAnimation registers frame lists by name, and PlayAnimation selects one and sets
 * its rate. UpdateAnimation or UpdateNoLooping is then called each tick with the elapsed time to
 * step TileIndex1D through the frames.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using System;
using System.Collections.Generic;

namespace ZalvoDor
{
	/// <summary>
	/// Sprite tile that can be drawn by MIVEFENSpriteRenderer and has named frame animations.
	/// </summary>
	public class MIVEFENSpriteTile : SpriteTile
	{
		public static int hierarchyCalls = 0;
		public TextureInfo tempTextureInfo;
		public Vector2 temporaryPosition;
		public string TextureName;

		public MIVEFENSpriteTile () : base()
		{

		}

		public MIVEFENSpriteTile(TextureInfo texture_info) : base(texture_info) {}
	
		public MIVEFENSpriteTile(TextureInfo texture_info, Vector2i index) : base(texture_info) {}

		public MIVEFENSpriteTile(TextureInfo texture_info, int index) : base(texture_info) {}

		public Vector2 RotatedPoint00()
		{
			// Rotates the corner about Pivot by moving it to the origin, rotating it and moving it
			// back.
			return (Quad.Point00 - Pivot).Rotate (Rotation) + Pivot;
		}

		public Vector2 RotatedPoint01()
		{
			return (Quad.Point01 - Pivot).Rotate (Rotation) + Pivot;
		}

		public Vector2 RotatedPoint10()
		{
			return (Quad.Point10 - Pivot).Rotate (Rotation) + Pivot;
		}

		public Vector2 RotatedPoint11()
		{
			return (Quad.Point11 - Pivot).Rotate (Rotation) + Pivot;
		}

		#region PSP STUFF 

		struct SpriteAnimation
		{
			public SpriteAnimation(int[] frm, float fps, string animName)
			{
				frames = frm;
				framesPerSecond = fps;
				this.name = animName;
			}

			public int[] frames;
			public float  framesPerSecond;
			public string name;
		}

		private float frameTime = 0.0f;
		private float framesPerSecond = 0.0f;
		private int frame = 0;
		/// <summary>
		/// This stays a default struct with a null name until PlayAnimation succeeds, so the update
		/// methods do nothing before that.
		/// </summary>
		private SpriteAnimation currentAnimation;

		private Dictionary<string, SpriteAnimation> animations = new Dictionary<string, SpriteAnimation>();

		public void AddAnimation(string name, int[] animationFrames, float fps)
		{
			// Adding an animation under an existing name replaces it and logs a message.
			if(animations.ContainsKey(name))
			{
				System.Console.WriteLine("Replacing existing animation \"" + name + "\"");
				animations.Remove(name);
			}

			SpriteAnimation newAnimation = new SpriteAnimation(animationFrames, fps, name);
			animations.Add(name, newAnimation);
		}

		public void UpdateAnimation(float t)
		{
			if(currentAnimation.name == null){
				return;
			}
			
			frameTime += t;
			
			// For example, at 10 fps timePerFrame is 0.1. An accumulated 0.13 advances one frame
			// and leaves 0.03. Each call advances at most one frame, however large t is.
			float timePerFrame = 1.0f / framesPerSecond;
			
			if(frameTime > timePerFrame){
				// advance current frame
				if(++frame > currentAnimation.frames.Length-1){
					frame = 0;
				}
				
				// update the texture tile number
				TileIndex1D = currentAnimation.frames[frame];
				
				// decrease time
				frameTime -= timePerFrame;
			}
		}

		public void UpdateNoLooping(float t)
		{
			if(currentAnimation.name == null){
				return;
			}
			
			frameTime += t;
			
			float timePerFrame = 1.0f / framesPerSecond;
			
			if(frameTime > timePerFrame){
				// advance current frame
				if(++frame > currentAnimation.frames.Length-1){
					// Once past the last frame, the tile stays on that frame and frameTime keeps
					// growing. ResetAnimation or switching to another animation restarts it.
					return;
				}
				
				// update the texture tile number
				TileIndex1D = currentAnimation.frames[frame];
				
				// decrease time
				frameTime -= timePerFrame;
			}
		}

		public void PlayAnimation(string name, float fps = -1.0f)
		{
			if(!animations.ContainsKey(name)){
				System.Console.WriteLine("Animation \"" + name + "\" not found");
				return;
			}

			// Calling with the animation that is already playing does not restart it, so this can
			// be called every tick. The rate is still updated on every call.
			if(currentAnimation.name == null || !currentAnimation.name.Equals(name)){
				frame = 0;
				frameTime = 0.0f;
				currentAnimation = animations[name];
				TileIndex1D = currentAnimation.frames[frame];
			}

			// -1 is the default, meaning the animation's own registered rate is used.
			if(fps != -1.0f){
				framesPerSecond = fps;
			}
			else
			{
				framesPerSecond = currentAnimation.framesPerSecond;
			}
		}

		/// <summary>
		/// Must follow a successful PlayAnimation, because currentAnimation.frames is null before
		/// that.
		/// </summary>
		public void ResetAnimation()
		{
			frame = 0;
			frameTime = 0.0f;
			TileIndex1D = currentAnimation.frames[0];
		}
		#endregion 
	}
}
