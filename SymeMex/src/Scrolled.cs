/*
 * Declares a scrollable element with a Scrolling flag, a Vector2 position, a RectangleF bound, an
 * integer ScrollRectangle, and Update and Draw calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public interface Scrolled
    {
        bool Scrolling { get; set; }
        Microsoft.Xna.Framework.Vector2 Position { get; set; }
        RectangleF Rectangle { get; set; }
        Microsoft.Xna.Framework.Rectangle ScrollRectangle { get; set; }

        void Update();
        void Draw(SpriteBatch spriteBatch);
    }
}
