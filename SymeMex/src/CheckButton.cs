/*
 * A toggle button: BoxSprite is the box and MarkSprite the mark drawn over it while Checked. While
 * Active, HandleInput hit-tests BoxSprite and flips Checked on a left click. It also grows or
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
        public Sprite BoxSprite;
        public Sprite MarkSprite;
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

        public Vector2 Position { get { return BoxSprite.Position; } set { BoxSprite.Position = value; MarkSprite.Position = value; } }
        public float Scale { get { return BoxSprite.Scale; } set { BoxSprite.Scale = value; MarkSprite.Scale = value; } }
        /// <summary>
        /// Setting Color also recolours the mark, so a visible colour makes it drawable again while
        /// Checked.
        /// </summary>
        public Color Color { get { return BoxSprite.Color; } set { BoxSprite.Color = value; MarkSprite.Color = value; } }
        public Text Content { get; set; }

        /// <summary>
        /// With check false the mark starts transparent white and is hidden; with check true its
        /// colour is left as the sprite was built.
        /// </summary>
        public CheckButton(TextureEntry boxEntry, TextureEntry markEntry, AnimationManager animationmanager, float scaleto, bool check)
        {
            ScaleTo = scaleto;
            BoxSprite = new Sprite(boxEntry, animationmanager);
            MarkSprite = new Sprite(markEntry, animationmanager);
            if (check)
            {
                Checked = true;
            }
            else
            {
                Checked = false;
                MarkSprite.Color = Color.TransparentWhite;
            }
        }

        public CheckButton(TextureEntry boxEntry, TextureEntry markEntry, AnimationManager animationmanager, float scaleto) : this(boxEntry, markEntry, animationmanager, scaleto, false) { }

        public CheckButton(TextureEntry boxEntry, TextureEntry markEntry, AnimationManager animationmanager) : this(boxEntry, markEntry, animationmanager, 1f) { }

        public void SetPosition(Vector2 position)
        {
            BoxSprite.Position = position;
            MarkSprite.Position = position;
        }
        public void SetScale(float scale)
        {
            BoxSprite.Scale = scale;
            MarkSprite.Scale = scale;
        }
        public void SetColor(Color color)
        {
            BoxSprite.Color = color;
            MarkSprite.Color = color;
        }

        public void Update()
        {
            BoxSprite.Update();
            MarkSprite.Update();
            Click = false;
        }

        public void HandleInput()
        {
            if (Active)
            {
                OnCheck = false;
                OnUnCheck = false;
                bool isOnTop = BoxSprite.SimpleCheckHit(BaseGame.MousePosition, Padding);

                // Any left click over BoxSprite claims BaseGame.MouseCaptured and toggles the state
                // through Check or UnCheck.
                if (isOnTop && BaseGame.LeftClick)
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
                if (isOnTop && (!ontop))
                {
                    BoxSprite.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                    MarkSprite.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                }
                else
                {
                    if ((!isOnTop) && (ontop))
                    {
                        BoxSprite.ScaleTo(ScaleFrom, 0.5f);
                        MarkSprite.ScaleTo(ScaleFrom, 0.5f);
                    }
                }
                ontop = isOnTop;
            }
        }
        /// <summary>
        /// Fades the mark to white over 0.35 s. Checked is true at once, so the mark draws for the
        /// whole fade.
        /// </summary>
        public void Check()
        {
            Checked = true;
            MarkSprite.ColorTo(Color.White, 0.35f);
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
            MarkSprite.ColorTo(Color.TransparentWhite, 0.35f);
            OnUnCheck = true;
        }
        /// <summary>
        /// The box is drawn unless it is fully transparent; the mark only when Checked and not
        /// fully transparent.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (BoxSprite.Color != Color.TransparentWhite)
            {
                BoxSprite.Draw(spriteBatch);
            }
            if (Checked)
            {
                if (MarkSprite.Color != Color.TransparentWhite)
                {
                    MarkSprite.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// Same rules as Draw, with each sprite drawn in the colour CyraRen.By returns for its
        /// colour and opacity.
        /// </summary>
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (BoxSprite.Color != Color.TransparentWhite)
            {
                BoxSprite.DrawColored(spriteBatch, CyraRen.By(BoxSprite.Color, opacity));
            }
            if (Checked)
            {
                if (MarkSprite.Color != Color.TransparentWhite)
                {
                    MarkSprite.DrawColored(spriteBatch, CyraRen.By(MarkSprite.Color, opacity));
                }
            }
        }
        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            if (BoxSprite.Color != Color.TransparentWhite)
            {
                BoxSprite.DrawInRectangle(spriteBatch, rectangle);
            }
            if (Checked)
            {
                if (MarkSprite.Color != Color.TransparentWhite)
                {
                    MarkSprite.DrawInRectangle(spriteBatch, rectangle);
                }
            }
        }
    }
}
