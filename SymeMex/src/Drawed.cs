/*
 * Declares a Draw call that receives the XNA SpriteBatch to draw with.
 */
namespace SymeMex
{
    public interface Drawed
    {
        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }
}
