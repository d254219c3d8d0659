/*
 * Shows a Scrolled content through a fixed viewport rectangle by moving the content's Position.
 * Each Update first lets the content update, then works out BasePosition, where the content sits
 * when its rectangle's top-left matches the viewport's. It then clamps ScrollX and ScrollY and
 * places the content at BasePosition minus the scroll. The content receives ScrollRectangle, and
 * Draw does no clipping of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class Scroller
    {
        public Vector2 Position;
        public int Width;
        public int Height;
        public ImageOrigin OriginType;
        public Vector2 Origin;
        /// <summary>
        /// Viewport in screen pixels; its top-left is Position minus the origin picked by
        /// OriginType.
        /// </summary>
        public Rectangle ScrollRectangle;
        public Scrolled Content;
        public int ScrollX = 0;
        public int ScrollY = 0;
        public int ScrollAmountX = 0;
        public int ScrollAmountY = 0;
        public Vector2 BasePosition;
        public Scroller(Scrolled content, Vector2 position, int width, int height, ImageOrigin origin)
        {
            Content = content;
            // Marks the content as scrolled and hands it the viewport before the first position is
            // computed.
            Content.Scrolling = true;
            Position = position;
            Width = width;
            Height = height;
            OriginType = origin;
            Origin = ImageOriginsCollection.GetOrigin(width, height, origin);
            ScrollRectangle = new Rectangle((int)(position.X - Origin.X), (int)(position.Y - Origin.Y), width, height);
            Content.ScrollRectangle = ScrollRectangle;
            UpdateContent();
            UpdateScroll();
        }
        public void SetSize(Vector2 position, int width, int height, ImageOrigin origin)
        {
            Position = position;
            Width = width;
            Height = height;
            OriginType = origin;
            Origin = ImageOriginsCollection.GetOrigin(width, height, origin);
            ScrollRectangle = new Rectangle((int)(position.X - Origin.X), (int)(position.Y - Origin.Y), width, height);
            Content.ScrollRectangle = ScrollRectangle;
            UpdateContent();
            UpdateScroll();
        }
        public void UpdateContent()
        {
            // Subtracting the content rectangle's offset from the viewport keeps the base the same
            // whatever scroll is applied, as long as Content.Rectangle stays at a fixed offset
            // from Content.Position. For example, content at x 300 with Rectangle.X 250 and
            // viewport X 100 gives a base x of 150.
            float BaseX = Content.Position.X - (Content.Rectangle.X - ScrollRectangle.X);
            float BaseY = Content.Position.Y - (Content.Rectangle.Y - ScrollRectangle.Y);
            BasePosition = new Vector2(BaseX, BaseY);

        }
        public void UpdateScroll()
        {
            // Scroll stays within 0 to the content size minus the viewport size, and is 0 when the
            // content fits. Content 500 high in a 200-high viewport with ScrollY 350 clamps to
            // 300.
            if (ScrollX < 0 || Content.Rectangle.Width < ScrollRectangle.Width)
            {
                ScrollX = 0;
            }
            else if (ScrollX > Content.Rectangle.Width - ScrollRectangle.Width)
            {
                ScrollX = (int)Content.Rectangle.Width - ScrollRectangle.Width;
            }
            if (ScrollY < 0 || Content.Rectangle.Height < ScrollRectangle.Height)
            {
                ScrollY = 0;
            }
            else if (ScrollY > Content.Rectangle.Height - ScrollRectangle.Height)
            {
                ScrollY = (int)Content.Rectangle.Height - ScrollRectangle.Height;
            }
            Content.Position = new Vector2((BasePosition.X - ScrollX), (BasePosition.Y - ScrollY));
        }
        public void Update()
        {
            // Order matters: the content updates first so its Rectangle is current before the base
            // and the clamped scroll are computed from it.
            Content.Update();
            UpdateContent();
            UpdateScroll();
        }


        public void Draw(SpriteBatch spriteBatch)
        {
            Content.Draw(spriteBatch);
        }

    }

}
