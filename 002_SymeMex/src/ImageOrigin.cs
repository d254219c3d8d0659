using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    /// <summary>
    /// Anchor points on a rectangle used by the layout rules to find an origin.
    /// </summary>
    public enum ImageOrigin { Center, Left, LeftUp, Up, RightUp, Right, RightDown, Down, LeftDown, Custom }
}
