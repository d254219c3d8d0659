/*
 * Declares a settable XNA Graphics Color property for objects that carry a colour.
 */
namespace SymeMex
{
    public interface Colored
    {
        Microsoft.Xna.Framework.Graphics.Color Color { get; set; }
    }
}
