using Microsoft.Xna.Framework;

namespace SymeMex
{
    /// <summary>
    /// A mutable integer rectangle for a texture pose. Set changes it in place, so every holder of
    /// the instance sees the new values.
    /// </summary>
    public class Rect : Squared, Rectangled
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rect(int x, int y, int width, int height)
        {
            Set(x, y, width, height);
        }

        public void Set(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left { get { return X; } }
        public int Top { get { return Y; } }
        public int Right { get { return X + Width; } }
        public int Bottom { get { return Y + Height; } }

        public Rectangle Rectangle
        {
            get { return new Rectangle(X, Y, Width, Height); }
            set { Set(value.X, value.Y, value.Width, value.Height); }
        }
    }
}
