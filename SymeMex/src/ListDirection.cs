namespace SymeMex
{
    /// <summary>
    /// List growth order, first direction then the wrap direction.
    /// </summary>
    public enum ListDirection
    {
        LeftUp, LeftDown,
        UpLeft, UpRight,
        RightUp, RightDown,
        DownLeft, DownRight,

        // Other names the game uses. Most fill a column of Limit items downwards and start the next
        // column to the right; XLeft fills upwards and starts it to the left; BottomUp fills rows
        // of Limit items rightwards and starts the next row above.
        Down = DownRight, YDown = DownRight, Vertical = DownRight,
        Horizontal = DownRight, LeftToRight = DownRight,
        XLeft = UpLeft,
        BottomUp = RightUp,
    }
}
