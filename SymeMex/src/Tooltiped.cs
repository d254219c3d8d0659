/*
 * Declares drawing a tooltip into a given rectangle with a given opacity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public interface Tooltiped
    {
        void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity);
    }
}
