/*
 * Describes an animation as an array of frame indices and a length, linked to a following
 * animation that defaults to itself.
 */
namespace SymeMex
{
	public class SpriteAnimation
	{
		public int[] Frames;

		public float Length;

		public SpriteAnimation Previous;
		public SpriteAnimation Next;

		public bool FrontBack;

		public SpriteAnimation(int[] frames, float length, SpriteAnimation next, bool frontback)
		{
			Frames = frames;

			Length = length;

			FrontBack = frontback;

			// With a next animation given, it gets this as its Previous; without one, Next and
			// Previous both point here, so it loops.
			if (next != null)
			{
				Next = next;
				Previous = this;
				Next.Previous = this;
			}
			else
			{
				Next = this;
				Previous = this;
			}
		}

		public SpriteAnimation(int[] frames, float length, SpriteAnimation next) :
			this(frames, length, next, false)
		{
		}

		public SpriteAnimation(int[] frames, float length) :
			this(frames, length, null)
		{
		}
	}
}
