/*
 * Declares a settable Vector2 Position, which the layout rules write in their Update calls.
 */
namespace SymeMex
{
    public interface Positioned
    {
        Microsoft.Xna.Framework.Vector2 Position { get; set; }
    }
}
