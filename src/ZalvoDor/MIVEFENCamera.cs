/*
 * Builds orthographic view matrices for 2D drawing from a center and size, taken either from this
 * camera's own properties or from a Camera2D's bounds. Depth runs from -1 to FAR_DRAW_PLANE.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace ZalvoDor
{
	public class MIVEFENCamera
	{
		private Matrix4 viewMatrix;

		private const float FAR_DRAW_PLANE = 1000.0f;

		public Vector2 Center{ get; set; }

		public Vector2 Size{ get; set; }

		public MIVEFENCamera ()
		{

		}

		public Matrix4 GetViewMatrix() 
		{
			// For example, a Center of (0,0) and a Size of (960,544) give left -480, right 480,
			// bottom -272 and top 272.
			return Matrix4.Ortho(Center.X - Size.X/2, Center.X + Size.X/2, Center.Y - Size.Y/2, Center.Y + Size.Y/2, -1.0f, FAR_DRAW_PLANE);
		}
		
		public void GetViewMatrix(ref Matrix4 referenceMatrix) 
		{
			Matrix4.Ortho(Center.X - Size.X/2, Center.X + Size.X/2, Center.Y - Size.Y/2, Center.Y + Size.Y/2, -1.0f, FAR_DRAW_PLANE, out referenceMatrix);
		}

		/// <summary>
		/// MIVEFENSpriteRenderer.Render calls this to turn the engine camera's bounds into the view
		/// matrix it uploads.
		/// </summary>
		public static void ViewMatrixFromCamera2D(Sce.PlayStation.HighLevel.GameEngine2D.Base.Camera2D cam, ref Matrix4 referenceMatrix)
		{
			Sce.PlayStation.HighLevel.GameEngine2D.Base.Bounds2 bounds = cam.CalcBounds ();
			Vector2 size = bounds.Size;
			Vector2 center = bounds.Center;

			Matrix4.Ortho (center.X - size.X / 2, center.X + size.X / 2, center.Y - size.Y/2, center.Y + size.Y / 2, -1.0f, FAR_DRAW_PLANE, out referenceMatrix);

		}
	}
}
