/*
 * A tile with coordinates, a rectangle and an OnScreen flag but no sprite, whose Update and Draw
 * do nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace SymeMex
{
    public class EmptyTile : Tile
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Rectangle Rectangle { get; set; }

        public bool OnScreen { get; set; }

        public void Update()
        {
        }

        public void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
