/*
 * Declares a settable integer X, Y, Width and Height, the four values of a rectangle.
 */
namespace SymeMex
{
    public interface Squared
    {
        int X { get; set; }
        int Y { get; set; }
        int Width { get; set; }
        int Height { get; set; }
    }
}
