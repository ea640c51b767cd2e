/*
 * Mutable float pair; callers change X and Y in place.
 */
namespace G_Flow
{
	public class Vector2D
	{
		public float X;
		public float Y;

		public Vector2D(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}
