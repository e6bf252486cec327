/*
 * Mutable wrapper around a Vector2 whose X and Y properties read and write the wrapped components,
 * with both constructor arguments defaulting to zero. It also exposes a zero vector and a neutral
 * rotation of (1, 0) as static Vector2 fields.
 */
namespace Tuffy
{
	using Sce.PlayStation.Core;

	public struct TuffVector
	{
		public Vector2 theVector;
		public float X{
			get{ 
				return this.theVector.X;	
			}
			set {
				this.theVector.X = value;
			}
		}
		public float Y{
			get{ 
				return this.theVector.Y;	
			}
			set {
				this.theVector.Y = value;
			}
		}

		public TuffVector(Vector2 vector){
			this.theVector = vector;
		}

		public TuffVector(float x = 0, float y = 0){
			this.theVector = new Vector2(x,y);
		}


		public static Vector2 zero = Vector2.Zero;
		public static Vector2 neutralRotation = new Vector2(1f,0f);

	}
}
