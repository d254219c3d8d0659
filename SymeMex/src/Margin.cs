namespace SymeMex
{
    /// <summary>
    /// The integer twin of MarginF.
    /// </summary>
    public class Margin
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Margin(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// Horizontal fills Left and Right, and vertical fills Top and Bottom.
        /// </summary>
        public Margin(int horizontal, int vertical)
        {
            Left = horizontal;
            Top = vertical;
            Right = horizontal;
            Bottom = vertical;
        }

        public Margin(int margin)
        {
            Left = margin;
            Top = margin;
            Right = margin;
            Bottom = margin;
        }
    }
}
