/*
 * Caches the pixel width of each character in a SpriteFont, indexed by character code, so line
 * widths can be summed without measuring strings; characters the font lacks stay at 0.
 */
namespace SymeMex
{
    public class MeasuredFont
    {
        public Microsoft.Xna.Framework.Graphics.SpriteFont SpriteFont;
        public int[] Widths = new int[70000];
        public MeasuredFont(Microsoft.Xna.Framework.Graphics.SpriteFont spritefont)
        {
            this.SpriteFont = spritefont;
            foreach (char c in SpriteFont.Characters)
            {
                Widths[(int)c] = (int)spritefont.MeasureString("" + c).X;
            }
        }
    }
}
