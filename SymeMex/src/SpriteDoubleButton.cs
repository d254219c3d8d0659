/*
 * A two-state image button with four pictures. sprite1 and sprite2 are the unchecked base and
 * hover overlay; sprite3 and sprite4 are the checked base and hover overlay. Checked selects which
 * pair the Draw methods paint. HandleInput hit-tests sprite1, raises Click, and runs hover fades
 * and scale tweens on all four sprites at enter and leave edges. It never changes Checked: the
 * caller decides and calls Check or UnCheck. Position, scale and colour are set through the Set
 * methods rather than properties.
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
    public class SpriteDoubleButton
    {
        public Sprite sprite1;
        public Sprite sprite2;
        /// <summary>
        /// The checked pair, matching sprite1 and sprite2: sprite3 is the base and sprite4 the
        /// hover overlay.
        /// </summary>
        public Sprite sprite3;
        public Sprite sprite4;
        private bool ontop = false;
        public bool Click = false;
        /// <summary>
        /// Chooses which pair is drawn; it changes only through Check, UnCheck or direct
        /// assignment.
        /// </summary>
        public bool Checked = false;
        /// <summary>
        /// Hover size is ScaleFrom times ScaleTo, so ScaleTo 1.2 with the default ScaleFrom of 1
        /// gives 1.2.
        /// </summary>
        public float ScaleTo = 1f;
        public float ScaleFrom = 1f;

        /// <summary>
        /// Both overlays start transparent white, the colour the Draw methods treat as hidden.
        /// </summary>
        public SpriteDoubleButton(TextureEntry entry1, TextureEntry entry2, TextureEntry entry3, TextureEntry entry4, AnimationManager animationmanager, float scaleto)
        {
            ScaleTo = scaleto;
            sprite1 = new Sprite(entry1, animationmanager);
            sprite2 = new Sprite(entry2, animationmanager);
            sprite2.Color = Color.TransparentWhite;

            sprite3 = new Sprite(entry3, animationmanager);
            sprite4 = new Sprite(entry4, animationmanager);
            sprite4.Color = Color.TransparentWhite;
        }

        public SpriteDoubleButton(TextureEntry entry1, TextureEntry entry2, TextureEntry entry3, TextureEntry entry4, AnimationManager animationmanager) : this(entry1, entry2, entry3, entry4, animationmanager, 1f) { }

        public void SetPosition(Vector2 position)
        {
            sprite1.Position = position;
            sprite2.Position = position;

            sprite3.Position = position;
            sprite4.Position = position;
        }
        public void SetScale(float scale)
        {
            sprite1.Scale = scale;
            sprite2.Scale = scale;

            sprite3.Scale = scale;
            sprite4.Scale = scale;
        }
        /// <summary>
        /// Sets all four colours, overlays included, so a visible colour here shows the hover
        /// images until a leave edge fades them out.
        /// </summary>
        public void SetColor(Color color)
        {
            sprite1.Color = color;
            sprite2.Color = color;

            sprite3.Color = color;
            sprite4.Color = color;
        }

        /// <summary>
        /// Advances sprite1 and sprite2 and clears the Click that HandleInput sets.
        /// </summary>
        public void Update()
        {
            sprite1.Update();
            sprite2.Update();
            Click = false;
        }

        public void HandleInput()
        {
            // The hit test always uses sprite1, whichever pair is drawn, with no margin.
            bool isOnTop = sprite1.SimpleCheckHit(BaseGame.MousePosition);

            // Any left click over sprite1 sets Click and claims BaseGame.MouseCaptured.
            if (isOnTop && BaseGame.LeftClick)
            {
                BaseGame.MouseCaptured = true;
                Click = true;
            }

            // Enter edge: both overlays fade in over 0.5 s and all four sprites grow together. The
            // hidden pair therefore already has the right size when Checked flips.
            if (isOnTop && (!ontop))
            {
                sprite2.ColorTo(Color.White, 0.5f);
                sprite4.ColorTo(Color.White, 0.5f);

                sprite1.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                sprite2.ScaleTo(ScaleFrom * ScaleTo, 0.5f);

                sprite3.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
                sprite4.ScaleTo(ScaleFrom * ScaleTo, 0.5f);
            }
            else
            {
                // Leave edge: the overlays fade out and all four sprites shrink back to ScaleFrom.
                if ((!isOnTop) && (ontop))
                {
                    sprite2.ColorTo(Color.TransparentWhite, 0.5f);
                    sprite4.ColorTo(Color.TransparentWhite, 0.5f);

                    sprite1.ScaleTo(ScaleFrom, 0.5f);
                    sprite2.ScaleTo(ScaleFrom, 0.5f);

                    sprite3.ScaleTo(ScaleFrom, 0.5f);
                    sprite4.ScaleTo(ScaleFrom, 0.5f);
                }
            }
            ontop = isOnTop;
        }
        /// <summary>
        /// Fades both checked sprites to white over 0.35 s. Checked switches at once, so the
        /// checked pair is drawn straight away while it fades.
        /// </summary>
        public void Check()
        {
            Checked = true;
            sprite3.ColorTo(Color.White, 0.35f);
            sprite4.ColorTo(Color.White, 0.35f);
        }
        /// <summary>
        /// Fades the checked pair to transparent white. Checked becomes false at once, so the Draw
        /// methods stop showing that pair immediately and the fade is not seen.
        /// </summary>
        public void UnCheck()
        {
            Checked = false;
            sprite3.ColorTo(Color.TransparentWhite, 0.35f);
            sprite4.ColorTo(Color.TransparentWhite, 0.35f);
        }
        /// <summary>
        /// Only one pair is drawn, overlay over base. Exact equality with transparent white skips a
        /// fully hidden sprite, while partly faded ones still draw.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (!(Checked))
            {
                if (sprite1.Color != Color.TransparentWhite)
                {
                    sprite1.Draw(spriteBatch);
                }
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.Draw(spriteBatch);
                }
            }
            else
            {
                if (sprite3.Color != Color.TransparentWhite)
                {
                    sprite3.Draw(spriteBatch);
                }
                if (sprite4.Color != Color.TransparentWhite)
                {
                    sprite4.Draw(spriteBatch);
                }
            }
        }
        /// <summary>
        /// Same pair selection as Draw, with each sprite drawn in the colour CyraRen.By returns
        /// for its colour and opacity.
        /// </summary>
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (!(Checked))
            {
                if (sprite1.Color != Color.TransparentWhite)
                {
                    sprite1.DrawColored(spriteBatch, CyraRen.By(sprite1.Color, opacity));
                }
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.DrawColored(spriteBatch, CyraRen.By(sprite2.Color, opacity));
                }
            }
            else
            {
                if (sprite3.Color != Color.TransparentWhite)
                {
                    sprite3.DrawColored(spriteBatch, CyraRen.By(sprite3.Color, opacity));
                }
                if (sprite4.Color != Color.TransparentWhite)
                {
                    sprite4.DrawColored(spriteBatch, CyraRen.By(sprite4.Color, opacity));
                }
            }
        }
        public void DrawInRectangle(SpriteBatch spriteBatch, Rectangle rectangle)
        {
            if (!(Checked))
            {
                if (sprite1.Color != Color.TransparentWhite)
                {
                    sprite1.DrawInRectangle(spriteBatch, rectangle);
                }
                if (sprite2.Color != Color.TransparentWhite)
                {
                    sprite2.DrawInRectangle(spriteBatch, rectangle);
                }
            }
            else
            {
                if (sprite3.Color != Color.TransparentWhite)
                {
                    sprite3.DrawInRectangle(spriteBatch, rectangle);
                }
                if (sprite4.Color != Color.TransparentWhite)
                {
                    sprite4.DrawInRectangle(spriteBatch, rectangle);
                }
            }
        }
    }
}
