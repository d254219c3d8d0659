using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    /// <summary>
    /// Anchor points on a rectangle used by the layout rules to find an origin.
    /// </summary>
    public enum ImageOrigin { Center, Left, LeftUp, Up, RightUp, Right, RightDown, Down, LeftDown, Custom,
        // Other names for the same anchors.
        Middle = Center,
        CenterLeft = Left, LeftCenter = Left,
        TopLeft = LeftUp, LeftTop = LeftUp,
        Top = Up, TopCenter = Up, North = Up,
        TopRight = RightUp,
        CenterRight = Right, RightCenter = Right,
        BottomRight = RightDown, Southeast = RightDown,
        Bottom = Down, BottomCenter = Down, South = Down,
        BottomLeft = LeftDown
    }
}
