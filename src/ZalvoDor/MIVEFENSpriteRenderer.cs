/*
 * Batches visible MIVEFENSpriteTile nodes by texture and draws each texture's quads with one draw
 * call. DrawScene walks the node tree, adding up parent positions and passing a sprite list's
 * TextureInfo down to its children. AddImage groups the sprites per texture and stores each one's
 * world position. Render then fills the shared vertex and index arrays, uploads them once and
 * draws each texture's index range. Clear resets all per-frame state after every Render, so
 * sprites must be queued again before each call. Instance refers to the most recently constructed
 * renderer.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;

namespace ZalvoDor
{
	public class MIVEFENSpriteRenderer
	{
		public static MIVEFENSpriteRenderer Instance;

		public GraphicsContext Context;

		/// <summary>
		/// Per-frame grouping of queued sprites by texture, emptied by Clear after each Render.
		/// </summary>
		private Dictionary<Texture, List<MIVEFENSpriteTile>> images = new Dictionary<Texture, List<MIVEFENSpriteTile>>(); 

		/// <summary>
		/// At most 1024 sprites may be queued per frame, because Render writes into these fixed
		/// arrays without a bound check.
		/// </summary>
		const int MAX_SPRITES = 1024;
		const int MAX_VERTICES = MAX_SPRITES * 4;
		const int MAX_VERTEX_FLOATS = 3 * MAX_VERTICES;
		/// <summary>
		/// Six indices are written per quad, two triangles over its four vertices.
		/// </summary>
		const int MAX_INDICES = MAX_SPRITES * 6;
		const int MAX_COLOR_FLOATS = 4 * MAX_VERTICES;
		const int MAX_UV_FLOATS = 2 * MAX_VERTICES;
		private ushort[] indices = new ushort[MAX_INDICES];
		private ShaderProgram shader;
		private VertexBuffer currentBuffer;

		private SpriteVertex[] spriteData = new SpriteVertex[MAX_VERTICES];

		/// <summary>
		/// Advances three times per vertex, once each for x, y and z, so vertexCounter/3 is the
		/// number of vertices written.
		/// </summary>
		private int vertexCounter = 0;
		private int indexCounter = 0;
		private int currentSpriteVertex = 0;

		Matrix4 viewMatrix = new Matrix4(); 

		/// <summary>
		/// Holds one entry per texture, in dictionary order. Marker is the running index count
		/// after that texture's sprites.
		/// </summary>
		List<SpriteOffsetTextureCameraTriplet> drawOffsets = new List<SpriteOffsetTextureCameraTriplet> ();

		public MIVEFENSpriteRenderer (GraphicsContext context, ShaderProgram shader)
		{
			Instance = this;
			Context = context;
			// The vertex layout is position (3 floats), UV (2) and color (4), and it has to match
			// the field order of SpriteVertex.
			currentBuffer = new VertexBuffer (MAX_VERTICES, MAX_INDICES, new VertexFormat[]{VertexFormat.Float3, VertexFormat.Float2, VertexFormat.Float4});
			this.shader = shader;
			Context.SetShaderProgram (this.shader);

		}

		public void AddImage(MIVEFENSpriteTile sprite, Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo info, Vector2 parentPosition)
		{
			// When the tile has its own TextureInfo, DrawNode passes it as info. Info is what gets
			// used from here on.
			if (sprite.TextureInfo == null && info == null) {
				return;
			}

			if (!sprite.Visible) {
				return;
			}

			sprite.tempTextureInfo = info;
			if (images.ContainsKey (info.Texture)) {
				List<MIVEFENSpriteTile> sprites = images [info.Texture]; 
				sprites.Add (sprite);
			} else {
				List<MIVEFENSpriteTile> sprites = new List<MIVEFENSpriteTile> ();
				sprites.Add (sprite);
				images.Add (info.Texture, sprites);
			}

			// This world position is added to each quad corner in Render. It is the sum of all
			// ancestor positions plus the sprite's own.
			sprite.temporaryPosition = parentPosition + sprite.Position;
		}

		public void Render(Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D camera)
		{
			foreach (KeyValuePair<Texture, List<MIVEFENSpriteTile>> pair in images) {
				foreach (MIVEFENSpriteTile s in pair.Value) {
					// Tile rows are flipped for the V axis. For example, with 4 rows (tile UV
					// height 0.25), row 0 maps to V 0.75 to 1.0.
					int yIndex = s.tempTextureInfo.NumTiles.Y - 1 - s.TileIndex2D.Y;
					Vector2 sizeOfTileUV = s.tempTextureInfo.TileSizeInUV;
					Vector2 uvMin = new Vector2 (sizeOfTileUV.X * s.TileIndex2D.X, sizeOfTileUV.Y * yIndex);
					Vector2 uvMax = new Vector2 (sizeOfTileUV.X * (s.TileIndex2D.X + 1), sizeOfTileUV.Y * (yIndex + 1));
					if (s.FlipU) {
						float temp = uvMin.X;
						uvMin.X = uvMax.X;
						uvMax.X = temp;
					}
					if (s.FlipV) {
						float temp = uvMin.Y;
						uvMin.Y = uvMax.Y;
						uvMax.Y = temp;
					}

					Vector2 ul, bl, tr, br;
					// Rotation is a direction vector, and (1,0) means no rotation, so the plain
					// quad corners are used without the pivot rotation.
					if (s.Rotation.X != 1 || s.Rotation.Y != 0) {
						ul = s.RotatedPoint01 ();
						bl = s.RotatedPoint00 ();
						tr = s.RotatedPoint10 ();
						br = s.RotatedPoint11 ();
					} else {

						ul = s.Quad.Point01;
						bl = s.Quad.Point00;
						tr = s.Quad.Point10;
						br = s.Quad.Point11;

					}

					// Each corner is truncated to a whole unit before the sprite position is
					// added, so 10.7 becomes 10.
					spriteData [currentSpriteVertex].Pos.X = (int)ul.X + s.temporaryPosition.X;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Y = (int)ul.Y + s.temporaryPosition.Y;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Z = s.VertexZ;
					vertexCounter++;
					spriteData [currentSpriteVertex].UV.X = uvMin.X;
					spriteData [currentSpriteVertex].UV.Y = uvMin.Y;
					spriteData [currentSpriteVertex].Color.R = s.Color.R;
					spriteData [currentSpriteVertex].Color.G = s.Color.G;
					spriteData [currentSpriteVertex].Color.B = s.Color.B;
					spriteData [currentSpriteVertex].Color.A = s.Color.A;


					currentSpriteVertex++;

					spriteData [currentSpriteVertex].Pos.X = (int)bl.X + s.temporaryPosition.X;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Y = (int)bl.Y + s.temporaryPosition.Y;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Z = s.VertexZ;
					vertexCounter++;
					spriteData [currentSpriteVertex].UV.X = uvMin.X;
					spriteData [currentSpriteVertex].UV.Y = uvMax.Y;
					spriteData [currentSpriteVertex].Color.R = s.Color.R;
					spriteData [currentSpriteVertex].Color.G = s.Color.G;
					spriteData [currentSpriteVertex].Color.B = s.Color.B;
					spriteData [currentSpriteVertex].Color.A = s.Color.A;

					currentSpriteVertex++;

					spriteData [currentSpriteVertex].Pos.X = (int)tr.X + s.temporaryPosition.X;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Y = (int)tr.Y + s.temporaryPosition.Y;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Z = s.VertexZ;
					vertexCounter++;
					spriteData [currentSpriteVertex].UV.X = uvMax.X;
					spriteData [currentSpriteVertex].UV.Y = uvMax.Y;
					spriteData [currentSpriteVertex].Color.R = s.Color.R;
					spriteData [currentSpriteVertex].Color.G = s.Color.G;
					spriteData [currentSpriteVertex].Color.B = s.Color.B;
					spriteData [currentSpriteVertex].Color.A = s.Color.A;

					currentSpriteVertex++;

					spriteData [currentSpriteVertex].Pos.X = (int)br.X + s.temporaryPosition.X;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Y = (int)br.Y + s.temporaryPosition.Y;
					vertexCounter++;
					spriteData [currentSpriteVertex].Pos.Z = s.VertexZ;
					vertexCounter++;
					spriteData [currentSpriteVertex].UV.X = uvMax.X;
					spriteData [currentSpriteVertex].UV.Y = uvMin.Y;
					spriteData [currentSpriteVertex].Color.R = s.Color.R;
					spriteData [currentSpriteVertex].Color.G = s.Color.G;
					spriteData [currentSpriteVertex].Color.B = s.Color.B;
					spriteData [currentSpriteVertex].Color.A = s.Color.A;

					currentSpriteVertex++;

					// Vertices are written in the order ul, bl, tr, br, so the triangles are
					// (ul,bl,br) and (br,bl,tr). For the first sprite the indices are 0,1,3,3,1,2.
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 4);
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 3); // 6 ordered indices describing two triangles
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 1);
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 1);
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 3);
					indices [indexCounter++] = (ushort)(vertexCounter / 3 - 2);

					// The per-frame texture reference is dropped once the quad is built.
					s.tempTextureInfo = null;
				}
				SpriteOffsetTextureCameraTriplet sotct;
				sotct.Texture = pair.Key;
				// The Marker records the cumulative index count, so each texture's range is the
				// gap between its marker and the one before it.
				sotct.Marker = indexCounter;
				sotct.CameraEnabled = true;
				drawOffsets.Add (sotct);
			}
			Context.Clear ();

			Context.SetShaderProgram (shader);
			MIVEFENCamera.ViewMatrixFromCamera2D (camera, ref viewMatrix);
			// The view matrix goes into uniform slot 0 of the shader.
			shader.SetUniformValue (0, ref viewMatrix);
			currentBuffer.SetVertices (spriteData);
			currentBuffer.SetIndices (indices);
			Context.SetVertexBuffer (0, currentBuffer);
			

			for (int i = 0; i < drawOffsets.Count; i++) {
				SpriteOffsetTextureCameraTriplet st = drawOffsets [i];
				int indexStart;
				int indexCount;
				// For example, markers of 12 and 30 give a first draw of 12 indices from 0 and a
				// second draw of 18 indices from 12.
				if (i > 0) {
					indexStart = drawOffsets [i - 1].Marker;
					indexCount = st.Marker - drawOffsets [i - 1].Marker;
				} else {
					indexStart = 0;
					indexCount = st.Marker;
				}


				Context.SetTexture (0, st.Texture);
				Context.DrawArrays (DrawMode.Triangles, indexStart, indexCount);
			}
			// Resets the counters, groups and markers so the next frame starts from empty arrays.
			Clear ();
		}

		private void Clear()
		{
			images.Clear ();
			currentSpriteVertex = 0;
			vertexCounter = 0;
			indexCounter = 0;
			drawOffsets.Clear ();
		}

		public void DrawScene(Scene scene)
		{
			DrawNode (scene, null, Vector2.Zero);
		}

		/// <summary>
		/// An invisible node prunes its whole subtree. Only parent positions are accumulated;
		/// parent scale and rotation are not applied.
		/// </summary>
		public void DrawNode(Node node, Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo info, Vector2 position)
		{
			if (!node.Visible) {
				return;
			}

			if (node is MIVEFENSpriteTile) {
				MIVEFENSpriteTile tileNode = node as MIVEFENSpriteTile;
				// A tile without its own TextureInfo uses the one inherited from a sprite list
				// parent. If that is also null, AddImage skips the tile.
				if (tileNode.TextureInfo == null) {
					AddImage (tileNode, info, position);
				} else {
					AddImage (tileNode, tileNode.TextureInfo, position);
				}

			}

			if (node.Children != null) {
				foreach (Node child in node.Children) {
					// Children of a MIVEFENSpriteList inherit the list's TextureInfo; other nodes pass
					// null.
					if (node is MIVEFENSpriteList) {
						MIVEFENSpriteList l = node as MIVEFENSpriteList;
						DrawNode (child, l.TextureInfo, position + node.Position);
					} else {
						DrawNode (child, null, position + node.Position);
					}
				}
			}
		}
	}
}
