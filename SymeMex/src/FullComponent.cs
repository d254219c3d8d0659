/*
 * Declares a paired Update call and Draw call, the latter taking a SpriteBatch.
 */
namespace SymeMex
{
    public interface FullComponent
    {
        void Update();
        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }
}
