/*
 * Loads textures from the picture folder once per path, caching each texture with tile-grid info.
 * It then hands out new sprite tiles or sprite lists built on the shared cached data.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;

namespace Tuffy
{
	public static class ResourceManager
	{
		public static string directoryRoot = "/Application/assets/pictures/";
		public static TextureFilterMode DefaultTextureFilterMode = TextureFilterMode.Linear;
		static Dictionary<string,Texture2D> TextureCache = new Dictionary<string,Texture2D>();
		static Dictionary<string,TextureInfo> TextureInfoCache = new Dictionary<string,TextureInfo>();
		
		/// <summary>
		/// Expects a full path; GetSprite and GetSpriteList add directoryRoot before calling. The
		/// tile counts only matter on the first load of a path, and later calls reuse the cached
		/// grid whatever counts they pass.
		/// </summary>
		public static void LoadSprite(string filename, int tilesWide = 1, int tilesHigh = 1)
		{
			if(!TextureCache.ContainsKey(filename))
			{
				Texture2D texture2D = new Texture2D(filename,false);

				texture2D.SetFilter(TextureFilterMode.Linear);
				TextureCache[filename] = texture2D;
				TextureInfoCache[filename] = new TextureInfo(texture2D,new Vector2i(tilesWide,tilesHigh));
			}
		}
		
		public static MIVEFENSpriteTile GetSprite(string filename, int tilesWide = 1, int tilesHigh = 1, bool animated = false)
		{
			filename = directoryRoot + filename;
			LoadSprite(filename,tilesWide,tilesHigh);
			Texture2D texture2D = TextureCache[filename];
			TextureInfo textureInfo = TextureInfoCache[filename];
			if (animated)
			{
				// Sets up the same way as the non-animated tile below: the quad is sized to the
				// whole texture's pixel width and height at scale 1.
				MIVEFENSpriteTile animatedTile = new MIVEFENSpriteTile(textureInfo);
				animatedTile.Quad.S = new Vector2(textureInfo.Texture.Width, textureInfo.Texture.Height);
				animatedTile.Scale = new Vector2(1f);
				// The texture is shared by every tile from this file, so this filter applies to
				// all of them. The filter set at load is overwritten here by
				// DefaultTextureFilterMode.
				texture2D.SetFilter(DefaultTextureFilterMode);
				return animatedTile;
			}
			MIVEFENSpriteTile tile = new MIVEFENSpriteTile(textureInfo);
			tile.Quad.S = new Vector2(textureInfo.Texture.Width, textureInfo.Texture.Height);
			tile.Scale = new Vector2(1f);
			texture2D.SetFilter(DefaultTextureFilterMode);
			return tile;
		}
		
		public static MIVEFENSpriteList GetSpriteList(string filename, int tilesWide = 1, int tilesHigh = 1)
		{
			filename = directoryRoot + filename;
			LoadSprite(filename,tilesWide,tilesHigh);
			TextureInfo textureInfo = TextureInfoCache[filename];
			return new MIVEFENSpriteList(textureInfo);
		}
	}
}
