/*
 * Holds shared UI types: a season enum, the MenuItem contract, a static font loader and a generic
 * popup menu panel. Fonts.Init fills the BaseGame font slots that other code, such as FactoryItem,
 * reads. Menu<T> wraps a LineGrid of T items in a MapSprite background. Layout or SetLimits sets
 * its margins, and Show animates it in at a clamped position. Each frame, Update resizes the panel
 * around the list and pushes the panel's center, alpha and scale down to the list before
 * HandleInput and Draw use them. Hide animates the panel out and queues a DeactivateAnimation for
 * it.
 */
using System;
using Microsoft.Xna.Framework;
using SymeMex;
using Microsoft.Xna.Framework.Graphics;

namespace DalbeNix
{
    public enum Season { Summer, Autumn, Winter, Spring }

    /// <summary>
    /// Contract for an item that can be positioned, drawn and moved through focus and selection
    /// states, carrying an arbitrary Value.
    /// </summary>
    public interface MenuItem
    {
        object Value { get; set; }
        int X { get; set; }
        int Y { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        bool Active { get; set; }
        bool Focused { get; set; }
        bool Selected { get; set; }
        Rectangle Rectangle { get; set; }
        void Update();
        void Draw(SpriteBatch spriteBatch);
        void Select();
        void DeSelect();
        void Focus();
        void DeFocus();
        Color Color { get; set; }
    }

    public static class Fonts
    {
        public static Microsoft.Xna.Framework.Content.ContentManager Content;

        /// <summary>
        /// Creates its own ContentManager rooted at Content on the game's services and loads six
        /// fonts into BaseGame. The negative Spacing values tighten every font except font2, and
        /// every scale is reset to 1.
        /// </summary>
        public static void Init(Game game)
        {
            Content = new Microsoft.Xna.Framework.Content.ContentManager(game.Services, "Content");
            BaseGame.Font = new Font(Content.Load<SpriteFont>("Fonts/shadowfont"));
            BaseGame.Font.SpriteFont.Spacing = -9;
            BaseGame.Font2 = new Font(Content.Load<SpriteFont>("Fonts/font2"));
            BaseGame.Font3 = new Font(Content.Load<SpriteFont>("Fonts/bigfont"));
            BaseGame.Font3.SpriteFont.Spacing = -10;
            BaseGame.Font4 = new Font(Content.Load<SpriteFont>("Fonts/bigfont2"));
            BaseGame.Font4.SpriteFont.Spacing = -5;
            BaseGame.Font5 = new Font(Content.Load<SpriteFont>("Fonts/font5"));
            BaseGame.Font5.SpriteFont.Spacing = -15;
            BaseGame.Font6 = new Font(Content.Load<SpriteFont>("Fonts/font6"));
            BaseGame.Font6.SpriteFont.Spacing = -13;
            BaseGame.Font.Scale = 1f;
            BaseGame.Font2.Scale = 1f;
            BaseGame.Font3.Scale = 1f;
            BaseGame.Font4.Scale = 1f;
            BaseGame.Font5.Scale = 1f;
            BaseGame.Font6.Scale = 1f;
        }

        public static void LoadHigh(bool first)
        {
        }

        public static void LoadHigh()
        {
            LoadHigh(false);
        }

        public static void LoadLow(bool first)
        {
        }

        public static void LoadLow()
        {
            LoadLow(false);
        }
    }

    /// <summary>
    /// Items are reached only through the LineGrid in list, never directly.
    /// </summary>
    public class Menu<T> : Activated where T : Listed
    {
        public AnimationManager AnimationManager;

        public bool Active { get; set; }
        public Rectangle Rectangle = new Rectangle();
        public MarginF Padding = new MarginF(0,0,0,0);
        public Margin HitMargin = new Margin(0,0,0,0);
        public Color Color = Color.White;

        /// <summary>
        /// Background panel, prepared by Setup3x3 with the border sizes. Update copies its Width,
        /// Height, Position, Scale and alpha onto the list.
        /// </summary>
        public MapSprite Sprites;

        public LineGrid<T> list;

        /// <summary>
        /// Full constructor: x, y, width and height size the background panel, while width, height,
        /// limit, direction and selectable configure the list. The shorter overloads fall back to
        /// TopLeft origin, DownRight direction and a non-selectable list.
        /// </summary>
        public Menu(AnimationManager anim, int x, int y, int width, int height, int limit, TextureEntry texture, int xborder, int yborder, bool selectable, ListDirection direction, ImageOrigin origin)
        {
            AnimationManager = anim;
            Active = true;
            Sprites = new MapSprite(texture, x, y, width, height, anim, origin);
            Sprites.Setup3x3(xborder, yborder);
            list = new LineGrid<T>(selectable,direction,limit,ImageOrigin.TopLeft,width,height);
        }

        public Menu(AnimationManager anim, int x, int y, int width, int height, int limit, TextureEntry texture, int xborder, int yborder, bool selectable, ListDirection direction) : this(anim,x,y,width,height,limit,texture,xborder,yborder,selectable,direction, ImageOrigin.TopLeft)
        {
        }

        public Menu(AnimationManager anim, int x, int y, int width, int height, int limit, TextureEntry texture, int xborder, int yborder, bool selectable) : this(anim, x, y, width, height, limit, texture, xborder, yborder, selectable, ListDirection.DownRight)
        {
        }

        public Menu(AnimationManager anim, int x, int y, int width, int height, int limit, TextureEntry texture, int xborder, int yborder) : this(anim, x, y, width, height, limit, texture, xborder, yborder, false)
        {
 
        }

        /// <summary>
        /// The list's rectangles are rebuilt only after its size and distance change. Update runs
        /// last so the panel is resized around the new list at once.
        /// </summary>
        public void Layout(MenuLayout layout)
        {
            Sprites.Setup3x3(layout.Border.X, layout.Border.Y);
            list.Size = layout.Size;
            list.Distance = layout.Distance;
            list.UpdateRectangles();
            SetLimits(layout.Padding,layout.HitMargin);
            Sprites.Position = layout.Position;
            Update();
        }

        public void DeselectAll()
        {
            list.DeselectAll();
        }

        public void SetLimits(MarginF padding, Margin hitmargin)
        {
            Padding = padding;
            HitMargin = hitmargin;
        }

        /// <summary>
        /// Starts the panel invisible at scale zero at position, then animates scale, alpha and
        /// movement over time. Update runs first so that Sprites.Width and Height reflect the list
        /// before the clamp uses them. Limits are measured from the screen center: with screenwidth
        /// 1280, a 400 wide panel and zero hit margins, minx is 200-640 = -440 and maxx is
        /// 1280-200-640 = 440. Hit margins widen the allowed range, and the bottom limit sits 50
        /// higher.
        /// </summary>
        public void Show(Vector2 position, int screenwidth, int screenheight, float time)
        {
            Active = true;
            Sprites.Scale = 0f;
            Sprites.Position = position;
            Sprites.Color = Color.TransparentWhite;
            Update();
            var minx = ((int)Sprites.Width / 2) - HitMargin.Left - (screenwidth / 2);
            var maxx = screenwidth - ((int)Sprites.Width / 2) + HitMargin.Right - (screenwidth / 2);
            var miny = ((int)Sprites.Height / 2) - HitMargin.Top - (screenheight / 2);
            var maxy = screenheight - ((int)Sprites.Height / 2) + HitMargin.Bottom - (screenheight / 2) - 50;
            var targetposition = new Vector2(position.X, position.Y);
            if (targetposition.X < minx)
                targetposition.X = minx;
            else if (targetposition.X > maxx)
                targetposition.X = maxx;
            if (targetposition.Y < miny)
                targetposition.Y = miny;
            else if (targetposition.Y > maxy)
                targetposition.Y = maxy;
                    Sprites.ScaleTo(1f,time);
                    Sprites.ColorTo(new Color(255,255,255), time);
                    Sprites.MoveTo(targetposition, time);
                    // Clears any selection or focus left from the previous showing.
                    DeselectAll();
                    list.DefocusAll();
        }

        public void Show(Vector2 position, int screenwidth, int screenheight)
        {
            Show(position, screenwidth, screenheight, 0.2f);
        }

        /// <summary>
        /// Same clamping as the other Show, but the movement starts from originalposition instead
        /// of position.
        /// </summary>
        public void Show(Vector2 originalposition, Vector2 position, int screenwidth, int screenheight, float time)
        {
            Active = true;
            Sprites.Scale = 0f;
            Sprites.Position = position;
            Sprites.Color = Color.TransparentWhite;
            Update();
            var minx = ((int)Sprites.Width / 2) - HitMargin.Left - (screenwidth / 2);
            var maxx = screenwidth - ((int)Sprites.Width / 2) + HitMargin.Right - (screenwidth / 2);
            var miny = ((int)Sprites.Height / 2) - HitMargin.Top - (screenheight / 2);
            var maxy = screenheight - ((int)Sprites.Height / 2) + HitMargin.Bottom - (screenheight / 2) - 50;
            var targetposition = new Vector2(position.X, position.Y);
            if (targetposition.X < minx)
                targetposition.X = minx;
            else if (targetposition.X > maxx)
                targetposition.X = maxx;
            if (targetposition.Y < miny)
                targetposition.Y = miny;
            else if (targetposition.Y > maxy)
                targetposition.Y = maxy;
            Sprites.ScaleTo(1f, time);
            Sprites.ColorTo(new Color(255, 255, 255), time);
            Sprites.MoveFromTo(originalposition,targetposition, time);
            DeselectAll();
            list.DefocusAll();
        }

        public void Show(Vector2 originalposition, Vector2 position, int screenwidth, int screenheight)
        {
            Show(originalposition, position, screenwidth, screenheight, 0.2f);
        }

        /// <summary>
        /// Fades and shrinks to 0.9 rather than to 0 over time. Active is not cleared here, so it
        /// stays true during the fade; the DeactivateAnimation queued with the same duration
        /// receives this menu.
        /// </summary>
        public void Hide(float time)
        {
            Sprites.ScaleTo(0.9f, time);
            Sprites.ColorTo(Color.TransparentWhite, time);
            AnimationManager.AddAnimation(new DeactivateAnimation(this, time));
            DeselectAll();
            list.DefocusAll();
        }

        public void Hide()
        {
            Hide(0.2f);
        }

        /// <summary>
        /// Sizes the panel to the list's original size plus padding, then centers the list in the
        /// padded area. The center shifts by (Left - Right)/2 horizontally, so Left 20 and Right 10
        /// move it 5 right. The panel's alpha as a 0 to 1 fraction and its scale are passed on so
        /// the list fades and zooms with it. Rectangle is the panel shrunk by HitMargin and is what
        /// HandleInput tests.
        /// </summary>
        public void Update()
        {
            if (Active)
            {
                Sprites.Width = list.OriginalWidth + Padding.Left + Padding.Right;
                Sprites.Height = list.OriginalHeight + Padding.Top + Padding.Bottom;
                Sprites.Update();
                float fCenterX = Sprites.Rectangle.Center.X - Padding.Right / 2f + Padding.Left / 2f;
                float fCenterY = Sprites.Rectangle.Center.Y - Padding.Bottom / 2 + Padding.Top / 2;
                list.SetAll(new Vector2(fCenterX,fCenterY),Sprites.Color.A/255f, Sprites.Scale);
                list.Update();
                Rectangle panel = Sprites.Rectangle.Rectangle;
                Rectangle = new Rectangle(panel.X + HitMargin.Left, panel.Y + HitMargin.Top, panel.Width - HitMargin.Left - HitMargin.Right, panel.Height - HitMargin.Top - HitMargin.Bottom);
            }
        }

        /// <summary>
        /// The list handles input first. The mouse is then marked captured while it is over the hit
        /// rectangle, and this method never clears the flag.
        /// </summary>
        public void HandleInput()
        {
            if (Active)
            {
                list.HandleInput();
                if (Rectangle.Contains(BaseGame.MousePoint))
                {
                    BaseGame.MouseCaptured = true;
                }
            }
        }

        /// <summary>
        /// The panel is tinted with Color scaled by the panel's own animated alpha, matching the
        /// opacity the list received in Update.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (Active)
            {
                Sprites.DrawColored(spriteBatch, CyraRen.By(Color,Sprites.Color.A/255f));
                list.Draw(spriteBatch);
            }
        }
    }
}
