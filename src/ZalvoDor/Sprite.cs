/*
 * Declares two data structs: an int marker paired with a texture and a camera flag, and a vertex
 * of position, UV and four-component color.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace ZalvoDor
{
	internal struct SpriteOffsetTextureCameraTriplet
	{
		public int Marker;
		public Sce.PlayStation.Core.Graphics.Texture Texture;
		public bool CameraEnabled;
	}

	internal struct SpriteVertex
	{
		public Vector3 Pos;
		public Vector2 UV;
		public Vector4 Color;
	}
}
