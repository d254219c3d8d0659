/*
 * Pairs an XNA SpriteFont with a scale factor that starts at 1.
 */
namespace SymeMex
{
    public class Font
    {
        public Microsoft.Xna.Framework.Graphics.SpriteFont SpriteFont;
        public float Scale = 1.0f;
        public Font(Microsoft.Xna.Framework.Graphics.SpriteFont spritefont)
        {
            this.SpriteFont = spritefont;
        }
    }
}
