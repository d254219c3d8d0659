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
        // TopLeft is the centre: Menu.Show clamps a panel's Position as its centre, Pause places
        // its rules' fractions from it as OptionsMenu does from the centre, Scroller views the
        // screen from (0, 0) with it.
        TopLeft = Center, LeftTop = Center,
        Top = Up, TopCenter = Up, North = Up,
        TopRight = RightUp,
        CenterRight = Right, RightCenter = Right,
        BottomRight = RightDown, Southeast = RightDown,
        Bottom = Down, BottomCenter = Down, South = Down,
        BottomLeft = LeftDown
    }
}
