/*
 * Declares TextTooltip, a Tooltiped item whose DrawTooltip receives the tooltip's rectangle and
 * opacity but draws nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SymeMex
{
    public class TextTooltip : Tooltiped
    {

        public TextTooltip()
        {

        }

        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {

        }
    }
}
