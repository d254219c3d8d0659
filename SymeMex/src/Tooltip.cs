/*
 * Shows a framed box beside a hovered area, clamps it into the inner view, and fades it through
 * the sprite colour. ShowTooltip places and opens it. HandleInput, run each frame, counts seconds
 * while the mouse is outside the trigger area, and also outside the box when Stay is set, and
 * closes the box once CloseTime is exceeded. Draw renders the frame and lets the item draw at the
 * same opacity.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using ProjectMercury;
using ProjectMercury.Modifiers;

namespace SymeMex
{
    public class Tooltip : Activated
    {
        public AnimationManager AnimationManager;
        public MapSprite Sprites;

        public Rectangle Rectangle = new Rectangle();
        public Rectangle Area = new Rectangle();
        public Tooltiped Item;

        public Margin HitMargin = new Margin(0,0,0,0);

        public Color Color = Color.White;

        public bool Active { get; set; }

        public float Counter;
        public bool Stay;
        public float CloseTime;

        public Tooltip(TextureEntry entry, int xborder, int yborder, AnimationManager anim)
        {
            AnimationManager = anim;

            Sprites = new MapSprite(entry, anim);
            Sprites.Setup3x3(xborder, yborder);

            Rectangle = new Rectangle(-10000, -10000, xborder * 2, yborder * 2);
            Active = false;
        }

        public void Update()
        {
            
        }

        public void HandleInput()
        {
            if (Active == true)
            {
                if (Stay == true)
                {
                    // Counter pauses rather than resets when the mouse comes back, so time spent
                    // outside adds up across separate exits.
                    if (!Rectangle.Contains(BaseGame.MousePoint) && !Area.Contains(BaseGame.MousePoint))
                    {
                        Counter += (float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds;
                    }
                }
                else
                {
                    if (!Area.Contains(BaseGame.MousePoint))
                    {
                        Counter += (float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds;
                    }

                }

                if (Counter > CloseTime)
                {
                    // With CloseTime at its default of 0 the tooltip disappears at once. Otherwise
                    // it fades over CloseTime seconds, and a DeactivateAnimation of the same
                    // length is queued.
                    if (CloseTime == 0.0f)
                    {
                        Sprites.Color = Color.TransparentWhite;
                        Active = false;
                    }
                    else
                    {
                        Sprites.ColorTo(Color.TransparentWhite, CloseTime);
                        AnimationManager.AddAnimation(new DeactivateAnimation(this, CloseTime));
                    }

                    // Because counting continues while Active stays true, a further close needs
                    // more than CloseTime plus one second of outside time.
                    Counter = -1f;
                }


            }

        }

        public void ShowTooltip(Tooltiped item, Rectangle area, Rectangle rect, bool stay, float time)
        {
            Item = item;
            Rectangle = rect;
            Area = area;
            Stay = stay;

            Sprites.Width = rect.Width;
            Sprites.Height = rect.Height;

            Vector2 pos = new Vector2(rect.Center.X, rect.Center.Y);

            // Clamps the centre so that the box stays within Inner, which is centred on the
            // origin. HitMargin may overhang, and 50 extra units are kept off the bottom. For
            // example, Inner 1280x720 with a 200x100 box and zero margins gives x in [-540, 540]
            // and y in [-310, 260].
            int minx = (int)Sprites.Width / 2 - HitMargin.Left - BaseGame.Resolution.Inner.Rectangle.Width / 2;
            int maxx = BaseGame.Resolution.Inner.Rectangle.Width - ((int)Sprites.Width / 2 - HitMargin.Right) - BaseGame.Resolution.Inner.Rectangle.Width / 2;

            int miny = (int)Sprites.Height / 2 - HitMargin.Top - BaseGame.Resolution.Inner.Rectangle.Height / 2;
            int maxy = BaseGame.Resolution.Inner.Rectangle.Height - ((int)Sprites.Height / 2 - HitMargin.Bottom) - BaseGame.Resolution.Inner.Rectangle.Height / 2 - 50;

            if (pos.X < minx)
            {
                pos.X = minx;
            }
            else if (pos.X > maxx)
            {
                pos.X = maxx;
            }

            if (pos.Y < miny)
            {
                pos.Y = miny;
            }
            else if (pos.Y > maxy)
            {
                pos.Y = maxy;
            }

            Sprites.Position = pos;
            // Update must run before cell [1, 1] is read; its destination rectangle becomes the
            // hit rectangle for Stay and the area passed to the item's DrawTooltip.
            Sprites.Update();

            Rectangle = Sprites.Rectangles[1, 1].DestinationRectangle.Rectangle;

            Active = true;
            Counter = 0f;

            // A time of 0 shows the box at full opacity immediately; otherwise the colour fades to
            // white over that many seconds, and the shorter overloads use 0.1.
            if (time == 0f)
            {
                Sprites.Color = Color.White;
            }
            else
            {
                Sprites.ColorTo(Color.White, time);
            }
        }

        public void ShowTooltip(Tooltiped item, Rectangle area, Rectangle rect, bool stay)
        {
            ShowTooltip(item, area, rect, stay, 0.1f);
        }

        public void ShowTooltip(Tooltiped item, Rectangle area, Rectangle rect)
        {
            ShowTooltip(item, area, rect, false);
        }

        public void Hide(float time)
        {
            // Zero or negative times hide immediately, and Counter is set to -1 either way, as in
            // HandleInput.
            if (time > 0)
            {
                Sprites.ColorTo(Color.TransparentWhite, time);
                AnimationManager.AddAnimation(new DeactivateAnimation(this, time));
            }
            else
            {
                Sprites.Color = Color.TransparentWhite;
                Active = false;
            }

            Counter = -1f;

        }

        public void Hide()
        {
            Hide(0.1f);
        }

        public void SetRectangle(Rectangle rect)
        {
            // Moves and resizes the box without the clamping, Active change or fade that
            // ShowTooltip applies.
            Rectangle = rect;

            Sprites.Position = new Vector2(rect.Center.X, rect.Center.Y);
            Sprites.Width = rect.Width;
            Sprites.Height = rect.Height;
            Sprites.Update();

            Rectangle = Sprites.Rectangles[1, 1].DestinationRectangle.Rectangle;
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (Active == true)
            {
                // The tint is scaled by the sprite alpha as a fraction, so alpha 128 gives about
                // 0.5, and the same 0 to 1 value reaches the item.
                Sprites.DrawColored(spritebatch, CyraRen.By(Color, Sprites.Color.A / 255.0f));

                if (Item != null)
                {
                    Item.DrawTooltip(spritebatch, Rectangle, Sprites.Color.ToVector4().W);
                }
            }
        }
    }
}
