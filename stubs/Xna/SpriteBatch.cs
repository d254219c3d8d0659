// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// SpriteBatch and SpriteFont, drawing into the device's back buffer with System.Drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    public enum SpriteSortMode
    {
        Deferred, Immediate, BackToFront, FrontToBack
    }

    public enum SaveStateMode
    {
        None
    }

    [Flags]
    public enum SpriteEffects
    {
        None = 0,
        FlipHorizontally = 1
    }

    /// <summary>
    /// Draws each sprite at once (Deferred and Immediate look the same here), or at End in
    /// layer-depth order for BackToFront and FrontToBack. Blending is always alpha blending.
    /// </summary>
    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        readonly Dictionary<uint, ImageAttributes> tints = new Dictionary<uint, ImageAttributes>();
        readonly List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>>();
        SpriteSortMode sortMode;
        Matrix matrix;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, Matrix.Identity);
        }

        /// <summary>
        /// Only the sort mode and the matrix are kept, and stateMode is ignored. A second Begin
        /// without End simply starts over here, where XNA throws InvalidOperationException.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
            this.sortMode = sortMode;
            matrix = transformMatrix;
            queue.Clear();
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Blit(texture, source, color, origin, (float)destinationRectangle.Width / source.Width, (float)destinationRectangle.Height / source.Height,
                 rotation, new Vector2(destinationRectangle.X, destinationRectangle.Y), effects, layerDepth);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Blit(texture, source, color, origin, scale, scale, rotation, position, effects, layerDepth);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Lays the glyphs out as SpriteFont.MeasureString measures them. The effects are not
        /// applied to text (the game passes None).
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float x = 0f, y = 0f;
            bool first = true;
            foreach (char c in text)
            {
                if (c == '\r')
                {
                    continue;
                }
                if (c == '\n')
                {
                    x = 0f;
                    y += spriteFont.LineSpacing;
                    first = true;
                    continue;
                }
                if (!first)
                {
                    x += spriteFont.Spacing;
                }
                first = false;
                // A character that is not in Characters still gets a glyph from the System.Drawing
                // font here; XNA throws ArgumentException for it unless DefaultCharacter is set.
                SpriteFont.Glyph glyph = spriteFont.GetGlyph(c);
                if (!char.IsWhiteSpace(c))
                {
                    Vector2 glyphOrigin = new Vector2(origin.X - x + spriteFont.Pad, origin.Y - y);
                    Blit(glyph.Texture, new Rectangle(0, 0, glyph.Texture.Width, glyph.Texture.Height), color, glyphOrigin, scale, scale, rotation, position, SpriteEffects.None, layerDepth);
                }
                x += glyph.Width;
            }
        }

        /// <summary>
        /// End without a matching Begin does nothing more here; XNA throws
        /// InvalidOperationException.
        /// </summary>
        public void End()
        {
            if (sortMode == SpriteSortMode.BackToFront || sortMode == SpriteSortMode.FrontToBack)
            {
                // OrderBy is stable, so sprites at the same depth keep their drawing order.
                IEnumerable<KeyValuePair<float, Action>> sorted = sortMode == SpriteSortMode.BackToFront
                    ? queue.OrderByDescending(item => item.Key) : queue.OrderBy(item => item.Key);
                foreach (KeyValuePair<float, Action> item in sorted)
                {
                    item.Value();
                }
            }
            queue.Clear();
        }

        /// <summary>
        /// Maps the source rectangle onto its quad: the origin (in source pixels) goes to the
        /// position, then scale, rotation and the Begin matrix; a flip mirrors the image in place.
        /// </summary>
        void Blit(Texture2D texture, Rectangle source, Color color, Vector2 origin, float scaleX, float scaleY, float rotation, Vector2 position, SpriteEffects effects, float layerDepth)
        {
            if (color.A == 0 || source.Width <= 0 || source.Height <= 0)
            {
                return;
            }
            bool flip = (effects & SpriteEffects.FlipHorizontally) != 0;
            float cos = (float)Math.Cos(rotation), sin = (float)Math.Sin(rotation);
            Vector2[] corners = new Vector2[3];
            for (int i = 0; i < 3; i++)
            {
                float u = i == 1 ? 1f : 0f, v = i == 2 ? 1f : 0f;
                float lx = ((flip ? source.Width - u : u) - origin.X) * scaleX, ly = (v - origin.Y) * scaleY;
                corners[i] = Vector2.Transform(new Vector2(position.X + lx * cos - ly * sin, position.Y + lx * sin + ly * cos), matrix);
            }
            Vector2 du = new Vector2(corners[1].X - corners[0].X, corners[1].Y - corners[0].Y);
            Vector2 dv = new Vector2(corners[2].X - corners[0].X, corners[2].Y - corners[0].Y);
            if (du.X * dv.Y - du.Y * dv.X == 0f)
            {
                return;
            }
            ImageAttributes attributes = Tint(color);
            GraphicsDevice target = device;
            Action draw = delegate
            {
                // Drawing shrunk by more than a quarter is slow in System.Drawing under Mono, so
                // parts are kept at a size within a fifth of the drawn size and drawn from there.
                int levelX = Level(Vector2.Distance(Vector2.Zero, du)), levelY = Level(Vector2.Distance(Vector2.Zero, dv));
                Bitmap part = texture.Part(source, levelX, levelY);
                int w = part.Width - 2, h = part.Height - 2;
                float fx = (float)source.Width / w, fy = (float)source.Height / h;
                using (System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(du.X * fx, du.Y * fx, dv.X * fy, dv.Y * fy, corners[0].X, corners[0].Y))
                {
                    target.Target.Transform = m;
                    target.Target.DrawImage(part, new System.Drawing.Rectangle(0, 0, w, h), 1, 1, w, h, GraphicsUnit.Pixel, attributes);
                }
            };
            if (sortMode == SpriteSortMode.BackToFront || sortMode == SpriteSortMode.FrontToBack)
            {
                queue.Add(new KeyValuePair<float, Action>(layerDepth, draw));
            }
            else
            {
                draw();
            }
        }

        static int Level(float scale)
        {
            return scale >= 0.8f || scale <= 0f ? 0 : Math.Min(24, (int)(Math.Log(scale) / Math.Log(0.8)));
        }

        /// <summary>
        /// A colour matrix that multiplies each channel by the tint, kept per colour.
        /// </summary>
        ImageAttributes Tint(Color color)
        {
            ImageAttributes attributes;
            if (color == Color.White)
            {
                return null;
            }
            if (!tints.TryGetValue(color.PackedValue, out attributes))
            {
                if (tints.Count > 1024)
                {
                    tints.Clear();
                }
                ColorMatrix m = new ColorMatrix();
                m.Matrix00 = color.R / 255f;
                m.Matrix11 = color.G / 255f;
                m.Matrix22 = color.B / 255f;
                m.Matrix33 = color.A / 255f;
                attributes = new ImageAttributes();
                attributes.SetColorMatrix(m);
                tints[color.PackedValue] = attributes;
            }
            return attributes;
        }
    }

    /// <summary>
    /// A font made from a System.Drawing font. Each character is drawn once, white, into a small
    /// bitmap that SpriteBatch tints like a sprite. Text advances by each glyph's width plus
    /// Spacing between characters, both in MeasureString and in DrawString.
    /// </summary>
    public class SpriteFont
    {
        static readonly System.Drawing.Graphics Measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
        static readonly StringFormat Format = MakeFormat();
        readonly Font font;
        readonly Dictionary<char, Glyph> glyphs = new Dictionary<char, Glyph>();
        /// <summary>
        /// Internal fields in this stub; XNA's SpriteFont.LineSpacing is a public property, and it
        /// has no Pad.
        /// </summary>
        internal readonly int LineSpacing;
        internal readonly int Pad;

        internal sealed class Glyph
        {
            internal Texture2D Texture;
            internal float Width;
        }

        internal SpriteFont(Font font, float spacing, IList<char> characters)
        {
            this.font = font;
            Spacing = spacing;
            Characters = new ReadOnlyCollection<char>(characters);
            LineSpacing = (int)Math.Ceiling(font.GetHeight(96f));
            Pad = LineSpacing / 4 + 1;
        }

        public ReadOnlyCollection<char> Characters { get; private set; }
        public float Spacing { get; set; }

        /// <summary>
        /// Any character is measured here, since GetGlyph makes a glyph for it; XNA's MeasureString
        /// throws for characters the font lacks unless DefaultCharacter is set.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            if (text.Length == 0)
            {
                return Vector2.Zero;
            }
            float x = 0f, width = 0f;
            int lines = 1;
            bool first = true;
            foreach (char c in text)
            {
                if (c == '\r')
                {
                    continue;
                }
                if (c == '\n')
                {
                    x = 0f;
                    lines++;
                    first = true;
                    continue;
                }
                if (!first)
                {
                    x += Spacing;
                }
                first = false;
                x += GetGlyph(c).Width;
                width = Math.Max(width, x);
            }
            return new Vector2(width, lines * LineSpacing);
        }

        internal Glyph GetGlyph(char c)
        {
            Glyph glyph;
            if (!glyphs.TryGetValue(c, out glyph))
            {
                string s = c.ToString();
                glyph = new Glyph();
                glyph.Width = Measure.MeasureString(s, font, PointF.Empty, Format).Width;
                using (Bitmap image = new Bitmap((int)Math.Ceiling(glyph.Width) + 2 * Pad, LineSpacing, PixelFormat.Format32bppArgb))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                    {
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        g.DrawString(s, font, Brushes.White, Pad, 0f, Format);
                    }
                    glyph.Texture = new Texture2D(image);
                }
                glyphs[c] = glyph;
            }
            return glyph;
        }

        static StringFormat MakeFormat()
        {
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            return format;
        }
    }
}
