/*
 * A grid tile that wraps a Sprite and holds grid coordinates, a screen rectangle and an OnScreen
 * flag; Update advances the sprite and Draw draws it into Rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace SymeMex
{
    public class SpriteTile : Tile
    {
        public Sprite Sprite;
        public int X { get; set; }
        public int Y { get; set; }

        public Rectangle Rectangle { get; set; }

        public bool OnScreen { get; set; }

        public SpriteTile(Sprite sprite)
        {
            this.Sprite = sprite;
        }

        public void Update()
        {
            this.Sprite.Update();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            this.Sprite.DrawInRectangle(spriteBatch, Rectangle);
        }
    }
}
