/*
 * Holds four float edge distances, set one by one, as horizontal and vertical pairs, or all alike.
 */
namespace SymeMex
{
	public class MarginF
	{
		public float Left;
		public float Top;
		public float Right;
		public float Bottom;

		public MarginF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>
		/// Left and Right share horizontal; Top and Bottom share vertical.
		/// </summary>
		public MarginF(float horizontal, float vertical)
		{
			Left = horizontal;
			Top = vertical;
			Right = horizontal;
			Bottom = vertical;
		}

		public MarginF(float margin)
		{
			Left = margin;
			Top = margin;
			Right = margin;
			Bottom = margin;
		}
	}
}
