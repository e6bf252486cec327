// Stand-in for the PlayStation Mobile SDK: TextureInfo, TRS, SpriteTile, SpriteList, FontMap and Label of GameEngine2D (nothing is drawn).
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public class TextureInfo
	{
		public Texture2D Texture;
		public Vector2i NumTiles;

		public TextureInfo(Texture2D texture, Vector2i numTiles)
		{
			Texture = texture;
			NumTiles = numTiles;
		}

		public Vector2 TileSizeInUV
		{
			get { return new Vector2(1.0f / NumTiles.X, 1.0f / NumTiles.Y); }
		}
	}

	public struct TRS
	{
		public Vector2 T;
		public Vector2 S;

		public Vector2 Point00
		{
			get { return T; }
		}

		public Vector2 Point10
		{
			get { return T + new Vector2(S.X, 0.0f); }
		}

		public Vector2 Point01
		{
			get { return T + new Vector2(0.0f, S.Y); }
		}

		public Vector2 Point11
		{
			get { return T + S; }
		}
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class SpriteTile : Node
	{
		public TRS Quad;
		public Vector4 Color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
		public TextureInfo TextureInfo;
		public bool FlipU;
		public bool FlipV;
		public Vector2i TileIndex2D;

		public SpriteTile()
		{
		}

		public SpriteTile(TextureInfo info)
		{
			TextureInfo = info;
		}

		public int TileIndex1D
		{
			get { return TileIndex2D.Y * Columns + TileIndex2D.X; }
			set { TileIndex2D = new Vector2i(value % Columns, value / Columns); }
		}

		int Columns
		{
			get { return TextureInfo != null ? TextureInfo.NumTiles.X : int.MaxValue; }
		}

		public Vector2 CalcSizeInPixels()
		{
			if (TextureInfo == null)
			{
				return Vector2.Zero;
			}
			return new Vector2(TextureInfo.Texture.Width, TextureInfo.Texture.Height) * TextureInfo.TileSizeInUV;
		}

		public void CenterSprite()
		{
			Quad.T = Quad.S * -0.5f;
		}
	}

	public class SpriteList : Node
	{
		public TextureInfo TextureInfo;

		public SpriteList(TextureInfo info)
		{
			TextureInfo = info;
		}
	}

	public class FontMap
	{
		/// <summary>
		/// This stub builds nothing from the font or charset size, unlike GameEngine2D, which
		/// renders the characters into a texture.
		/// </summary>
		public FontMap(Font font, int charsetSize)
		{
		}

		public void Dispose()
		{
		}
	}

	public class Label : Node
	{
		public string Text;

		/// <summary>
		/// The font map is ignored in this stub.
		/// </summary>
		public Label(string text, FontMap map)
		{
			Text = text;
		}
	}
}
