/*
 * Lists gradient shapes: horizontal, vertical, radial and square, numbered 0 to 3.
 */
namespace SymeMex
{
    public enum GradientOrientation
    {
        Horizontal, Vertical, Radial, Square
    }
}
