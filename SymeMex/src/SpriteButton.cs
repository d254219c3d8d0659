/*
 * A button that swaps between two images on hover: sprite1 is the resting picture, and sprite2 is
 * an overlay that starts fully transparent. The overlay fades in to white while the mouse is over
 * sprite1. Update advances both sprites and keeps the text label aligned with sprite1. HandleInput
 * hit-tests the mouse, raises Click, and starts fade and optional scale tweens only when the
 * pointer enters or leaves. The Draw methods paint sprite1, then sprite2 over it, then the label,
 * skipping any sprite whose colour is exactly transparent white.
 */
using System;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace SymeMex
{
    public class SpriteButton : Button, Positioned, Scaled, Colored
    {
        /// <summary>
        /// Resting image; it supplies the button's position, scale, colour and hit area.
        /// </summary>
        private Sprite sprite1;
        /// <summary>
        /// Hover overlay: transparent white means hidden and white means fully shown, and tweens
        /// move it between the two.
        /// </summary>
        private Sprite sprite2;
        /// <summary>
        /// Hover state from the previous HandleInput, used to detect enter and leave edges.
        /// </summary>
        private bool ontop = false;
        /// <summary>
        /// HandleInput sets this on a click and the next Update clears it.
        /// </summary>
        public bool Click = false;
        public bool Scaling = false;

        public float Time = 0.3f;
        /// <summary>
        /// Multiplier applied to ScaleFrom while hovered: ScaleFrom 1 and ScaleTo 1.1 grow both
        /// images to 1.1.
        /// </summary>
        public float ScaleTo = 1f;
        public float ScaleFrom = 1f;
        public Margin Padding = new Margin(0, 0, 0, 0);

        public Vector2 Position { get { return sprite1.Position; } set { sprite1.Position = value; sprite2.Position = value; Content.Position = value; } }
        public float Scale { get { return sprite1.Scale; } set { sprite1.Scale = value; sprite2.Scale = value; Content.Scale = value; } }
        /// <summary>
        /// Setting Color also paints the overlay. A visible colour here therefore shows sprite2
        /// even without hover, until a later leave edge fades it back to transparent.
        /// </summary>
        public Color Color { get { return sprite1.Color; } set { sprite1.Color = value; sprite2.Color = value; } }
        public Text Content { get; set; }

        /// <summary>
        /// A null font falls back to BaseGame.Font. In this family, hover only fades the overlay,
        /// with Scaling left off.
        /// </summary>
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager);
            }
            Content.SetText(content);
            sprite1 = new Sprite(entry1, animationmanager);
            sprite2 = new Sprite(entry2, animationmanager);
            // The overlay starts hidden; transparent white is the only colour for which the Draw
            // methods skip it.
            sprite2.Color = Color.TransparentWhite;
        }

        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, String content, Font font) : this(entry1, entry2, animationmanager, content, font, ImageOrigin.Center) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, String content) : this(entry1, entry2, animationmanager, content, null) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager) : this(entry1, entry2, animationmanager, "") { }

        /// <summary>
        /// Turns scale hover on with scaleto as the multiplier, while ScaleFrom stays 1.
        /// </summary>
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager);
            }
            Content.SetText(content);
            sprite1 = new Sprite(entry1, animationmanager);
            sprite2 = new Sprite(entry2, animationmanager);
            sprite2.Color = Color.TransparentWhite;
            ScaleTo = scaleto;
            Scaling = true;
        }

        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto, String content, Font font) : this(entry1, entry2, animationmanager, scaleto, content, font, ImageOrigin.Center) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto, String content) : this(entry1, entry2, animationmanager, scaleto, content, null) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto) : this(entry1, entry2, animationmanager, scaleto, null) { }

        /// <summary>
        /// Both images start at scalefrom, so the resting size matches the size the leave tween
        /// returns to.
        /// </summary>
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scalefrom, float scaleto, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager);
            }
            Content.SetText(content);
            sprite1 = new Sprite(entry1, animationmanager);
            sprite1.Scale = scalefrom;
            sprite2 = new Sprite(entry2, animationmanager);
            sprite2.Scale = scalefrom;
            sprite2.Color = Color.TransparentWhite;
            ScaleFrom = scalefrom;
            ScaleTo = scaleto;
            Scaling = true;
        }

        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scalefrom, float scaleto, String content, Font font) : this(entry1, entry2, animationmanager, scalefrom, scaleto, content, font, ImageOrigin.Center) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scalefrom, float scaleto, String content) : this(entry1, entry2, animationmanager, scalefrom, scaleto, content, null) { }
        public SpriteButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scalefrom, float scaleto) : this(entry1, entry2, animationmanager, scalefrom, scaleto, "") { }

        /// <summary>
        /// Both sprites are advanced so their tweens progress. The label then follows sprite1's
        /// animated position and scale.
        /// </summary>
        public void Update()
        {
            sprite1.Update();
            sprite2.Update();
            Click = false;

            Content.Position = sprite1.Position;
            Content.Scale = sprite1.Scale;
        }

        public void HandleInput()
        {
            // Only sprite1 is hit-tested, with Padding as the margin.
            bool isOnTop = sprite1.SimpleCheckHit(BaseGame.MousePosition, Padding);

            // The MouseCaptured test lets one button claim a given click; the winner sets the flag
            // so other buttons see it taken.
            if ((isOnTop && BaseGame.LeftClick) && (!BaseGame.MouseCaptured))
            {
                BaseGame.MouseCaptured = true;
                Click = true;
            }
            
            // Enter edge: the overlay fades in and, when Scaling is on, both images grow together
            // so they stay the same size.
            if (isOnTop && (!ontop))
            {
                sprite2.ColorTo(Color.White, Time);
                if (Scaling)
                {
                    sprite1.ScaleTo(ScaleFrom * ScaleTo, Time);
                    sprite2.ScaleTo(ScaleFrom * ScaleTo, Time);
                }
            }
            else
            {
                // Leave edge: the overlay fades out and both images shrink back to ScaleFrom.
                if ((!isOnTop) && (ontop))
                {
                    sprite2.ColorTo(Color.TransparentWhite, Time);
                    if (Scaling)
                    {
                        sprite1.ScaleTo(ScaleFrom, Time);
                        sprite2.ScaleTo(ScaleFrom, Time);
                    }
                }
            }
            ontop = isOnTop;
        }

        /// <summary>
        /// The overlay is drawn after the base so it covers it. Because the test is exact equality,
        /// a partly faded overlay still draws during a tween.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.Draw(spriteBatch);
            }
            if (sprite2.Color != Color.TransparentWhite)
            {
                sprite2.Draw(spriteBatch);
            }

            Content.Draw(spriteBatch);
        }
        /// <summary>
        /// Both images are fitted into the rectangle; the label stays at its own position.
        /// </summary>
        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.DrawInRectangle(spriteBatch, rectangle);
            }
            if (sprite2.Color != Color.TransparentWhite)
            {
                sprite2.DrawInRectangle(spriteBatch, rectangle);
            }

            Content.Draw(spriteBatch);
        }
        /// <summary>
        /// Each sprite and the label are drawn with the colour CyraRen.By returns for their
        /// current colour and opacity, under the same skip rules as Draw.
        /// </summary>
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.DrawColored(spriteBatch, CyraRen.By(sprite1.Color, opacity));
            }
            if (sprite2.Color != Color.TransparentWhite)
            {
                sprite2.DrawColored(spriteBatch, CyraRen.By(sprite2.Color, opacity));
            }

            Content.DrawColored(spriteBatch, CyraRen.By(Content.Color, opacity));
        }
    }
}
