/*
 * A toggle button: sprite1 is the box and sprite2 the mark drawn over it while Checked. While
 * Active, HandleInput hit-tests sprite1 and flips Checked on a left click. It also grows or
 * shrinks both sprites at enter and leave edges. Check and UnCheck fade the mark and raise OnCheck
 * or OnUnCheck, and Update advances the sprite tweens and clears Click.
 */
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
    public class CheckButton : Button, Positioned, Scaled, Colored
    {
        public Sprite sprite1;
        public Sprite sprite2;
        /// <summary>
        /// Hover state from the last active HandleInput, used to find enter and leave edges.
        /// </summary>
        private bool ontop = false;
        public bool Click = false;
        public bool Checked = false;
        public float ScaleTo = 1f;
        public float ScaleFrom = 1f;
        public Margin Padding = new Margin(0, 0, 0, 0);
        /// <summary>
        /// When false, HandleInput does nothing at all, so the flags below keep whatever values
        /// they last had.
        /// </summary>
        public bool Active = true;
        /// <summary>
        /// One-shot notices, cleared at the start of each active HandleInput and set by Check or
        /// UnCheck. After a click they hold until the next HandleInput call, and calling Check or
        /// UnCheck directly sets them too.
        /// </summary>
        public bool OnCheck = false;
        public bool OnUnCheck = false;

        public Vector2 Position { get { return sprite1.Position; } set { sprite1.Position = value; sprite2.Position = value; } }
        public float Scale { get { return sprite1.Scale; } set { sprite1.Scale = value; sprite2.Scale = value; } }
        /// <summary>
        /// Setting Color also recolours the mark, so a visible colour makes it drawable again while
        /// Checked.
        /// </summary>
        public Color Color { get { return sprite1.Color; } set { sprite1.Color = value; sprite2.Color = value; } }
        public Text Content { get; set; }

        /// <summary>
        /// With check false the mark starts transparent white and is hidden; with check true its
        /// colour is left as the sprite was built.
        /// </summary>
        public CheckButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto, bool check)
        {
            ScaleTo = scaleto;
            sprite1 = new Sprite(entry1, animationmanager);
            sprite2 = new Sprite(entry2, animationmanager);
            if (check)
            {
                Checked = true;
            }
            else
            {
                Checked = false;
                sprite2.Color = Color.TransparentWhite;
            }
        }

        public CheckButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager, float scaleto) : this(entry1, entry2, animationmanager, scaleto, false) { }

        public CheckButton(TextureEntry entry1, TextureEntry entry2, AnimationManager animationmanager) : this(entry1, entry2, animationmanager, 1f) { }

        public void SetPosition(Vector2 position)
        {
            sprite1.Position = position;
            sprite2.Position = position;
        }
        public void SetScale(float scale)
        {
            sprite1.Scale = scale;
            sprite2.Scale = scale;
        }
        public void SetColor(Color color)
        {
            sprite1.Color = color;
            sprite2.Color = color;
        }

        public void Update()
        {
            sprite1.Update();
            sprite2.Update();
            Click = false;
        }

        public void HandleInput()
        {
            if (Active)
            {
                OnCheck = false;
                OnUnCheck = false;
                bool isktop = sprite1.SimpleCheckHit(BaseGame.MousePosition, Padding);

                // Any left click over sprite1 claims BaseGame.MouseCaptured and toggles the state
                // through Check or UnCheck.
                if (isktop && BaseGame.LeftClick)
                {
                    BaseGame.MouseCaptured = true;
                    Click = true;
                    if (Checked)
                    {
                        UnCheck();
                    }
                    else
                    {
                        Check();
                    }
                }

                // Enter and leave edges scale both sprites together over 0.5 s; ScaleTo 1.1 with
                // ScaleFrom 1 gives 1.1 while hovered.
                if (isktop && (!ontop))
                {
                    sprite1.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                    sprite2.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                }
                else
                {
                    if ((!isktop) && (ontop))
                    {
                        sprite1.ScaleTo(ScaleFrom, 0.5f);
                        sprite2.ScaleTo(ScaleFrom, 0.5f);
                    }
                }
                ontop = isktop;
            }
        }
        /// <summary>
        /// Fades the mark to white over 0.35 s. Checked is true at once, so the mark draws for the
        /// whole fade.
        /// </summary>
        public void Check()
        {
            Checked = true;
            sprite2.ColorTo(Color.White, 0.35f);
            OnCheck = true;
        }
        /// <summary>
        /// Checked turns false at once, and the Draw methods need Checked to show the mark, so it
        /// vanishes immediately. The fade to transparent only sets the colour that a later Check
        /// fades up from.
        /// </summary>
        public void UnCheck()
        {
            Checked = false;
            sprite2.ColorTo(Color.TransparentWhite, 0.35f);
            OnUnCheck = true;
        }
        /// <summary>
        /// The box is drawn unless it is fully transparent; the mark only when Checked and not
        /// fully transparent.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.Draw(spriteBatch);
            }
            if (Checked)
            {
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// Same rules as Draw, with each sprite drawn in the colour CyraRen.By returns for its
        /// colour and opacity.
        /// </summary>
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.DrawColored(spriteBatch, CyraRen.By(sprite1.Color, opacity));
            }
            if (Checked)
            {
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.DrawColored(spriteBatch, CyraRen.By(sprite2.Color, opacity));
                }
            }
        }
        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            if (sprite1.Color != Color.TransparentWhite)
            {
                sprite1.DrawInRectangle(spriteBatch, rectangle);
            }
            if (Checked)
            {
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.DrawInRectangle(spriteBatch, rectangle);
                }
            }
        }
    }
}
