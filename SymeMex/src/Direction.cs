/*
 * Lists four directions in the order Left, Up, Right, Down, numbered 0 to 3.
 */
namespace SymeMex
{
    public enum Direction
    {
        Left,Up,Right,Down
    }
}
