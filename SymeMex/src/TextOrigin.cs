/*
 * Lists text alignment anchors, left, middle and right, numbered 0 to 2.
 */
namespace SymeMex
{
    public enum TextOrigin
    {
        Left, Middle, Right
    }
}
