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
    }
}
