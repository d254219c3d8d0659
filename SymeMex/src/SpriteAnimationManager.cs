/*
 * Holds no state; its one constructor does nothing.
 */
namespace SymeMex
{
	public class SpriteAnimationManager
	{
		public SpriteAnimationManager()
		{
		}
	}
}
