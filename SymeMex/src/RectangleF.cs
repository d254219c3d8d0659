using Microsoft.Xna.Framework;

namespace SymeMex
{
    /// <summary>
    /// A rectangle in float coordinates; a value, like XNA's Rectangle, so an unset one is empty.
    /// </summary>
    public struct RectangleF
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float Left { get { return X; } }
        public float Top { get { return Y; } }
        public float Right { get { return X + Width; } }
        public float Bottom { get { return Y + Height; } }
        public Vector2 Center { get { return new Vector2(X + Width / 2, Y + Height / 2); } }

        /// <summary>
        /// The integer rectangle, each value truncated toward zero.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return new Rectangle((int)X, (int)Y, (int)Width, (int)Height); }
        }

        /// <summary>
        /// Like XNA's Rectangle.Contains, the left and top edges are inside and the right and
        /// bottom edges outside, so a point on the line between two neighbours hits only one.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return point.X >= X && point.X < X + Width && point.Y >= Y && point.Y < Y + Height;
        }
    }
}
