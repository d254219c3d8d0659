/*
 * Declares a settable integer XNA Rectangle for objects that have bounds.
 */
namespace SymeMex
{
    public interface Rectangled
    {
        Microsoft.Xna.Framework.Rectangle Rectangle { get; set; }
    }
}
