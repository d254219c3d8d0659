/*
 * Fits a fixed inner design area into the viewport at the largest uniform scale and records the
 * unused strips as letterbox rectangles. Outer and Inner are rectangles centred on the origin.
 * Every setter rebuilds one or both and then calls UpdateSizes, which reads the live viewport, so
 * any back-buffer change must be applied before it runs. The SetByHeight helpers derive the inner
 * width for a chosen height from the viewport's aspect ratio, clamped to a range.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Windows.Forms;

namespace SymeMex
{
    public class ResolutionManager
    {
        public GraphicsDeviceManager Graphics;
        public RectangleF Outer = new RectangleF();
        public float OuterRatio = 1f;
        public RectangleF Inner = new RectangleF();
        public float InnerRatio = 1f;
        public float RenderScale = 1f;
        public List<Rectangle> LetterBoxes = new List<Rectangle>();

        public ResolutionManager(GraphicsDeviceManager graphics, int width, int height)
        {
            Graphics = graphics;

            Outer = new RectangleF(-Graphics.GraphicsDevice.Viewport.Width / 2, -Graphics.GraphicsDevice.Viewport.Height / 2, Graphics.GraphicsDevice.Viewport.Width, Graphics.GraphicsDevice.Viewport.Height);
            Inner = new RectangleF(-width / 2, -height / 2, width, height);

            UpdateSizes();
        }

        public ResolutionManager(GraphicsDeviceManager graphics, int height)
        {
            Graphics = graphics;
            // Graphics must be assigned first, since SetByHeight reaches it through SetInnerSize
            // and UpdateSizes.
            SetByHeight(height);
        }

        public ResolutionManager(GraphicsDeviceManager graphics, int height, float maxratio)
        {
            Graphics = graphics;
            SetByHeight(height, maxratio);
        }

        public void SetFullScreen(bool fullscreen, int width, int height)
        {
            if (width > 0 && height > 0)
            {
                Graphics.PreferredBackBufferWidth = width;
                Graphics.PreferredBackBufferHeight = height;

                Outer = new RectangleF(-width / 2, -height / 2, width, height);
            }

            if (fullscreen)
            {
                // When going full screen, the game window is fetched as a Windows Forms form, and
                // a maximized window is set back to normal before the switch is applied.
                Form form = (Form)Form.FromHandle(BaseGame.Game.Window.Handle);

                if (form.WindowState == FormWindowState.Maximized)
                {
                    form.WindowState = FormWindowState.Normal;
                }

            }


            Graphics.IsFullScreen = fullscreen;
            // ApplyChanges has to come before UpdateSizes so that the viewport it reads already
            // has the new size.
            Graphics.ApplyChanges();
            UpdateSizes();

        }

        public void SetFullScreen(bool fullscreen)
        {
            Graphics.IsFullScreen = fullscreen;
            Graphics.ApplyChanges();
            UpdateSizes();
        }

        public void SetOuterSize(int width, int height)
        {
            Graphics.PreferredBackBufferWidth = width;
            Graphics.PreferredBackBufferHeight = height;
            Graphics.ApplyChanges();

            Outer = new RectangleF(-width / 2, -height / 2, width, height);
            UpdateSizes();
        }

        public void SetInnerSize(int width, int height)
        {
            Outer = new RectangleF(-Graphics.GraphicsDevice.Viewport.Width / 2, -Graphics.GraphicsDevice.Viewport.Height / 2, Graphics.GraphicsDevice.Viewport.Width, Graphics.GraphicsDevice.Viewport.Height);
            Inner = new RectangleF(-width / 2, -height / 2, width, height);
            UpdateSizes();
        }

        public void SetByHeight(int height)
        {
            float ratio = (float)BaseGame.Graphics.GraphicsDevice.Viewport.Width / (float)BaseGame.Graphics.GraphicsDevice.Viewport.Height;

            // The viewport ratio is clamped to between 5:4 and 16:9. A 2560x1080 viewport (about
            // 2.37) becomes 16:9, so height 720 gives width 1280, while 1280x1024 stays at 1.25
            // and gives width 900.
            if (ratio < 5f / 4f)
            {
                ratio = 5f / 4f;
            }
            else if (ratio > 16f / 9f)
            {
                ratio = 16f / 9f;
            }

            int width = (int)Math.Round(ratio * height);

            SetInnerSize(width, height);
        }

        public void SetByHeight(int height, float maxratio)
        {
            float ratio = (float)BaseGame.Graphics.GraphicsDevice.Viewport.Width / (float)BaseGame.Graphics.GraphicsDevice.Viewport.Height;

            // The lower bound wins for narrow viewports, so a ratio under 5:4 becomes 5:4 even
            // when maxratio is smaller.
            if (ratio < 5f / 4f)
            {
                ratio = 5f / 4f;
            }
            else if (ratio > maxratio)
            {
                ratio = maxratio;
            }

            int width = (int)Math.Round(ratio * height);

            SetInnerSize(width, height);
        }

        public void UpdateSizes()
        {
            float xscale = Graphics.GraphicsDevice.Viewport.Width / Inner.Width;
            float yscale = Graphics.GraphicsDevice.Viewport.Height / Inner.Height;

            // The smaller axis scale wins so that the whole inner area fits. For example, viewport
            // 1280x1024 with Inner 1280x720 gives xscale 1 and yscale about 1.42, so RenderScale
            // is 1, 304 rows are unused, and the bars are (0, 0, 1280, 152) and (0, 872, 1280,
            // 152).
            if (xscale < yscale)
            {
                RenderScale = xscale;

                float actualheight = Inner.Height * xscale;
                float nonrenderheight = Graphics.GraphicsDevice.Viewport.Height - Inner.Height * xscale;
                float halfheight = nonrenderheight / 2.0f;

                LetterBoxes.Clear();
                // Bars are added only when the viewport and inner aspect ratios differ by more
                // than 0.001, so an exact fit leaves the list empty.
                if (Math.Abs((float)Graphics.GraphicsDevice.Viewport.Height / (float)Graphics.GraphicsDevice.Viewport.Width - Inner.Height / Inner.Width) > 0.001f)
                {
                    // Ceiling on the bar size and floor on the lower bar's start make the bars
                    // cover any fractional edge rows.
                    LetterBoxes.Add(new Rectangle(0, 0, Graphics.GraphicsDevice.Viewport.Width, (int)Math.Ceiling(halfheight)));
                    LetterBoxes.Add(new Rectangle(0, (int)Math.Floor((halfheight + actualheight)), Graphics.GraphicsDevice.Viewport.Width, (int)Math.Ceiling(halfheight)));
                }
            }
            else
            {
                // Pillarbox case: viewport 1920x1080 with Inner 1440x1080 gives yscale 1 and 480
                // unused columns, so the bars are (0, 0, 240, 1080) and (1680, 0, 240, 1080).
                RenderScale = yscale;


                float actualwidth = Inner.Width * yscale;
                float nonrenderwidth = Graphics.GraphicsDevice.Viewport.Width - Inner.Width * yscale;
                float halfwidth = nonrenderwidth / 2.0f;

                LetterBoxes.Clear();
                if (Math.Abs((float)Graphics.GraphicsDevice.Viewport.Height / (float)Graphics.GraphicsDevice.Viewport.Width - Inner.Height / Inner.Width) > 0.001f)
                {
                    LetterBoxes.Add(new Rectangle(0, 0, (int)Math.Ceiling(halfwidth), Graphics.GraphicsDevice.Viewport.Height));
                    LetterBoxes.Add(new Rectangle((int)Math.Floor((halfwidth + actualwidth)), 0, (int)Math.Ceiling(halfwidth), Graphics.GraphicsDevice.Viewport.Height));
                }
            }

            OuterRatio = Outer.Width / Outer.Height;
            InnerRatio = Inner.Width / Inner.Height;
        }
    }
}
