/*
 * Declares a tile with integer coordinates, a Rectangle, an OnScreen flag, and Update and Draw
 * calls.
 */
namespace SymeMex
{
    public interface Tile
    {
        int X { get; set; }
        int Y { get; set; }
        Microsoft.Xna.Framework.Rectangle Rectangle { get; set; }
        bool OnScreen { get; set; }

        void Update();
        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }
}
