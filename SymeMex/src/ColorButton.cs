/*
 * A clickable button made of one sprite with a text label on top, which can grow and change colour
 * while the mouse is over it. Each frame the owner calls Update, which advances the sprite and
 * re-aligns the label. It then calls HandleInput, which hit-tests the mouse and raises Click, and
 * one of the Draw methods, which paint the sprite and then the label. Hover tweens start only when
 * the pointer enters or leaves, so each one is launched once rather than every frame. Activate and
 * DeActivate switch the button between a live state and a greyed-out state that ignores the mouse.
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

using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace SymeMex
{
    public class ColorButton : Button, Positioned, Scaled, Colored
    {
        /// <summary>
        /// The picture behind the label; Position, Scale and Color all read from it, and it
        /// supplies the hit area.
        /// </summary>
        public Sprite sprite;
        private bool active = true;
        /// <summary>
        /// Whether the mouse was over the sprite on the previous active HandleInput call; comparing
        /// it with the current hit finds the enter and leave moments.
        /// </summary>
        private bool ontop = false;
        /// <summary>
        /// HandleInput sets this for a click on this button and the next Update clears it, so it
        /// can only be read between those two calls.
        /// </summary>
        public bool Click = false;
        /// <summary>
        /// Switches for the two hover effects; with both false, hovering changes nothing and only
        /// Click is reported.
        /// </summary>
        public bool Scaling = false;
        public bool Coloring = false;

        /// <summary>
        /// Length in seconds of the hover tweens; Activate and DeActivate take their own time
        /// instead.
        /// </summary>
        public float Time = 0.3f;
        /// <summary>
        /// ScaleTo multiplies ScaleFrom rather than giving an absolute size: with ScaleFrom 0.5 and
        /// ScaleTo 1.2, a hovered sprite grows to 0.6.
        /// </summary>
        public float ScaleTo = 1f;
        public float ScaleFrom = 1f;
        public Color ColorTo = Color.White;
        public Color ColorFrom = Color.White;
        /// <summary>
        /// Margin passed to the sprite's hit test against the mouse position.
        /// </summary>
        public Margin Padding = new Margin(0, 0, 0, 0);

        /// <summary>
        /// Moving the button moves the label too, but Color below tints only the sprite, so the
        /// label keeps its own colour.
        /// </summary>
        public Vector2 Position { get { return sprite.Position; } set { sprite.Position = value; Content.Position = value; } }
        public float Scale { get { return sprite.Scale; } set { sprite.Scale = value; Content.Scale = value; } }
        public Color Color { get { return sprite.Color; } set { sprite.Color = value; } }
        public Text Content { get; set; }
        public bool Active { get { return active; } }

        /// <summary>
        /// Builds the label empty and then sets its text; a null font falls back to BaseGame.Font.
        /// This family leaves Coloring and Scaling off, so only clicks are reported until the
        /// caller turns an effect on.
        /// </summary>
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager, "", origin);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager, "", origin);
            }
            Content.SetText(content);
            sprite = new Sprite(entry, animationmanager, origin);
        }

        /// <summary>
        /// The shorter overloads fill in, in turn, a centred origin, the shared font and an empty
        /// label.
        /// </summary>
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, String content, Font font) : this(entry, animationmanager, content, font, ImageOrigin.Center) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, String content) : this(entry, animationmanager, content, null) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager) : this(entry, animationmanager, "") { }

        /// <summary>
        /// Same as the first family but with colour hover on, fading towards colorto. ColorFrom
        /// stays white, so leaving the button fades it back to white.
        /// </summary>
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorto, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager, "", origin);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager, "", origin);
            }
            Content.SetText(content);
            sprite = new Sprite(entry, animationmanager, origin);
            ColorTo = colorto;
            Coloring = true;
        }

        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorto, String content, Font font) : this(entry, animationmanager, colorto, content, font, ImageOrigin.Center) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorto, String content) : this(entry, animationmanager, colorto, content, null) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorto) : this(entry, animationmanager, colorto, "") { }

        /// <summary>
        /// Starts the sprite at colorfrom, so the resting colour matches the colour restored on
        /// mouse leave from the first frame.
        /// </summary>
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorfrom, Color colorto, String content, Font font, ImageOrigin origin)
        {
            if (font != null)
            {
                Content = new Text(font, animationmanager, "", origin);
            }
            else
            {
                Content = new Text(BaseGame.Font, animationmanager, "", origin);
            }
            Content.SetText(content);
            sprite = new Sprite(entry, animationmanager, origin);
            sprite.Color = colorfrom;
            ColorFrom = colorfrom;
            ColorTo = colorto;
            Coloring = true;
        }

        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorfrom, Color colorto, String content, Font font) : this(entry, animationmanager, colorfrom, colorto, content, font, ImageOrigin.Center) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorfrom, Color colorto, String content) : this(entry, animationmanager, colorfrom, colorto, content, null) { }
        public ColorButton(TextureEntry entry, AnimationManager animationmanager, Color colorfrom, Color colorto) : this(entry, animationmanager, colorfrom, colorto, "") { }

        /// <summary>
        /// Copying the sprite's position and scale every frame keeps the label locked to the sprite
        /// while scale tweens run, since those tweens act on the sprite alone.
        /// </summary>
        public void Update()
        {
            sprite.Update();
            Click = false;

            Content.Position = sprite.Position;
            Content.Scale = sprite.Scale;
        }

        /// <summary>
        /// Turns input back on. Over time seconds it fades the label to white, the sprite back to
        /// its resting colour whatever Coloring says, as DeActivate greys it, and, when scaling is
        /// enabled, the sprite back to its resting scale.
        /// </summary>
        public void Activate(float time)
        {
            active = true;
            if (Scaling)
            {
                sprite.ScaleTo(ScaleFrom, time);
            }
            sprite.ColorTo(ColorFrom, time);
            Content.ColorTo(Color.White, time);
        }
        public void Activate()
        {
            Activate(0.3f);
        }
        /// <summary>
        /// Turns input off and fades both sprite and label to grey whatever Coloring says. ontop is
        /// left as it was, so if the pointer has gone by reactivation, the next HandleInput runs
        /// the leave tweens.
        /// </summary>
        public void DeActivate(float time)
        {
            active = false;
            if (Scaling)
            {
                sprite.ScaleTo(ScaleFrom, time);
            }
            sprite.ColorTo(Color.Gray, time);
            Content.ColorTo(Color.Gray, time);
        }
        public void DeActivate()
        {
            DeActivate(0.3f);
        }
        public void HandleInput()
        {
            if (active)
            {
                // Hit test against the sprite, using Padding as the margin.
                bool isOnTop = sprite.SimpleCheckHit(BaseGame.MousePosition, Padding);

                // The MouseCaptured test lets only the first button that sees a click claim it;
                // the winner sets the flag, so later buttons see it taken and stay quiet.
                if ((isOnTop && BaseGame.LeftClick) && (!BaseGame.MouseCaptured))
                {
                    BaseGame.MouseCaptured = true;
                    Click = true;
                }

                // Enter edge: hovered now but not last time. Starting the tweens only here avoids
                // restarting them on every frame the pointer stays put.
                if (isOnTop && (!ontop))
                {
                    if (Scaling)
                    {
                        sprite.ScaleTo(ScaleFrom * ScaleTo, Time);
                    }
                    if (Coloring)
                    {
                        sprite.ColorTo(ColorTo, Time);
                    }
                }
                else
                {
                    // Leave edge: return to ScaleFrom and ColorFrom.
                    if ((!isOnTop) && (ontop))
                    {
                        if (Scaling)
                        {
                            sprite.ScaleTo(ScaleFrom, Time);
                        }
                        if (Coloring)
                        {
                            sprite.ColorTo(ColorFrom, Time);
                        }
                    }
                }
                ontop = isOnTop;
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch);
            
            Content.Draw(spriteBatch);
        }
        /// <summary>
        /// Only the sprite is fitted into the rectangle; the label is still drawn at its own
        /// position.
        /// </summary>
        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            sprite.DrawInRectangle(spriteBatch, rectangle);

            Content.Draw(spriteBatch);
        }
        /// <summary>
        /// Sprite and label are each drawn with the colour that CyraRen.By returns for their
        /// current colour and the given opacity.
        /// </summary>
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            sprite.DrawColored(spriteBatch, CyraRen.By(sprite.Color, opacity));

            Content.DrawColored(spriteBatch, CyraRen.By(Content.Color, opacity));
        }
    }
}
