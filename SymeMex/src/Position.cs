using Microsoft.Xna.Framework;

namespace SymeMex
{
    /// <summary>
    /// A mutable point. Anchors are shared by reference, so Set moves the point for every holder.
    /// </summary>
    public class Position
    {
        public float X;
        public float Y;

        public Position()
        {
        }

        public Position(int x, int y) : this((float)x, (float)y)
        {
        }

        public Position(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static implicit operator Vector2(Position position)
        {
            return new Vector2(position.X, position.Y);
        }
    }
}
