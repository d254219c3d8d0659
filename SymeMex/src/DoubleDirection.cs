/*
 * Splits a ListDirection into a base Direction and an added Direction, taking the first-named
 * direction as the base. For example, RightUp gives BaseDirection Right and AddedDirection Up.
 */
namespace SymeMex
{
    public class DoubleDirection
    {
        public Direction BaseDirection;
        public Direction AddedDirection;

        /// <summary>
        /// Each of the eight two-part values is checked in turn, and the constructor returns once
        /// one matches. Any other value leaves both fields at the default Direction value.
        /// </summary>
        public DoubleDirection(ListDirection direction)
        {
            if (direction == ListDirection.DownLeft) { BaseDirection = Direction.Down; AddedDirection = Direction.Left; return; }
            if (direction == ListDirection.DownRight) { BaseDirection = Direction.Down; AddedDirection = Direction.Right; return; }
            if (direction == ListDirection.LeftDown) { BaseDirection = Direction.Left; AddedDirection = Direction.Down; return; }
            if (direction == ListDirection.LeftUp) { BaseDirection = Direction.Left; AddedDirection = Direction.Up; return; }
            if (direction == ListDirection.RightDown) { BaseDirection = Direction.Right; AddedDirection = Direction.Down; return; }
            if (direction == ListDirection.RightUp) { BaseDirection = Direction.Right; AddedDirection = Direction.Up; return; }
            if (direction == ListDirection.UpLeft) { BaseDirection = Direction.Up; AddedDirection = Direction.Left; return; }
            if (direction == ListDirection.UpRight) { BaseDirection = Direction.Up; AddedDirection = Direction.Right; return; }
        }
    }
}
