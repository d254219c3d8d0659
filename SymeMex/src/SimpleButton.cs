/*
 * A clickable sprite with a text label. Update must run once per frame to hit-test the mouse, set
 * Click and switch hover animations, and Draw or DrawInRectangle renders the sprite with its
 * label.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SymeMex
{
    public class SimpleButton
    {
        public Sprite sprite;
        public string Content = "";
        bool ontop = false;
        public bool Click = false;
        public SimpleButton(TextureEntry texture, string content)
        {
            Content = content; 
            sprite = new Sprite(texture); 
            sprite.SetCurrentAnimation(1);
        }
        public void Update()
        {
            sprite.Update(); 

            bool hover = sprite.SimpleCheckHit(BaseGame.MousePosition);
            // Click is reset every frame, so it is true only in frames where the pointer is over
            // the sprite and BaseGame.LeftClick is set; such a frame also sets
            // BaseGame.MouseCaptured.
            Click = false;
            if (hover && BaseGame.LeftClick)
            {
                BaseGame.MouseCaptured = true;
                Click = true;
            }
            // Animations switch only on entering (5) or leaving (6) the sprite, judged against
            // ontop from the previous frame.
            if (hover && !ontop)
            {
                sprite.SetCurrentAnimation(5);
            }
            else if (!hover && ontop)
            {
                sprite.SetCurrentAnimation(6);
            }
            ontop = hover;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch);
            spriteBatch.DrawString(BaseGame.Font.SpriteFont, Content, new Vector2(sprite.Position.X - 10, sprite.Position.Y - 10), Color.White);
        }

        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            sprite.DrawInRectangle(spriteBatch, rectangle);
            spriteBatch.DrawString(BaseGame.Font.SpriteFont, Content, new Vector2(rectangle.X + 10, rectangle.Y + 5), Color.White); 
        }
    }
}
