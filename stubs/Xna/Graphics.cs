// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// the graphics device (a System.Drawing back buffer), textures and effects that do nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public enum ShaderProfile
    {
        PS_1_1, PS_1_2, PS_1_3, PS_1_4, PS_2_0, Unknown
    }

    public struct Viewport
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public sealed class GraphicsDeviceCapabilities
    {
        /// <summary>
        /// Fixed values in this stub, whatever the hardware; XNA reports the capabilities of the
        /// graphics adapter it actually runs on.
        /// </summary>
        public ShaderProfile MaxPixelShaderProfile { get { return ShaderProfile.PS_2_0; } }
        public int MaxTextureWidth { get { return 4096; } }
        public int MaxTextureHeight { get { return 4096; } }
    }

    public sealed class DisplayMode
    {
        public int Width { get { return Screen.PrimaryScreen.Bounds.Width; } }
        public int Height { get { return Screen.PrimaryScreen.Bounds.Height; } }
    }

    public sealed class GraphicsAdapter
    {
        public DisplayMode CurrentDisplayMode { get { return new DisplayMode(); } }
        /// <summary>
        /// A fixed text in this stub; XNA returns the adapter's own description.
        /// </summary>
        public string Description { get { return "XNA 3.1 stand-in (System.Drawing)"; } }
    }

    public struct GraphicsDeviceCreationParameters
    {
        public GraphicsAdapter Adapter { get { return new GraphicsAdapter(); } }
    }

    public class GraphicsDevice
    {
        internal Bitmap BackBuffer;
        internal System.Drawing.Graphics Target;

        internal GraphicsDevice()
        {
            GraphicsDeviceCapabilities = new GraphicsDeviceCapabilities();
        }

        public Viewport Viewport { get; private set; }
        public GraphicsDeviceCapabilities GraphicsDeviceCapabilities { get; private set; }
        public GraphicsDeviceCreationParameters CreationParameters { get { return new GraphicsDeviceCreationParameters(); } }

        public void Clear(Color color)
        {
            Target.Clear(System.Drawing.Color.FromArgb((int)color.PackedValue));
        }

        internal void Resize(int width, int height)
        {
            if (BackBuffer != null && BackBuffer.Width == width && BackBuffer.Height == height)
            {
                return;
            }
            if (BackBuffer != null)
            {
                Target.Dispose();
                BackBuffer.Dispose();
            }
            BackBuffer = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
            Target = System.Drawing.Graphics.FromImage(BackBuffer);
            Target.Clear(System.Drawing.Color.Black);
            Viewport viewport = new Viewport();
            viewport.Width = width;
            viewport.Height = height;
            Viewport = viewport;
        }

        internal void Present(Control window)
        {
            using (System.Drawing.Graphics g = window.CreateGraphics())
            {
                Present(g, window.ClientSize);
            }
        }

        /// <summary>
        /// Copies the back buffer to the window, stretched if the window's client area differs
        /// (full screen at a back-buffer size other than the screen's).
        /// </summary>
        internal void Present(System.Drawing.Graphics g, Size client)
        {
            if (client.Width == BackBuffer.Width && client.Height == BackBuffer.Height)
            {
                g.DrawImageUnscaled(BackBuffer, 0, 0);
            }
            else
            {
                g.DrawImage(BackBuffer, new System.Drawing.Rectangle(System.Drawing.Point.Empty, client));
            }
        }
    }

    /// <summary>
    /// Holds its pixels as Colors (after SetData) and as a bitmap with a one-pixel border that
    /// repeats the edge pixels, so that scaled drawing does not fade at the edges. The parts that
    /// SpriteBatch draws are cut from that bitmap and kept, at the size they are drawn.
    /// </summary>
    public class Texture2D
    {
        const long PartBudget = 16 << 20;
        static readonly List<Texture2D> withParts = new List<Texture2D>();
        static long partPixels;
        readonly Dictionary<long, Bitmap> parts = new Dictionary<long, Bitmap>();
        Color[] pixels;
        Bitmap bitmap;
        bool disposed;

        /// <summary>
        /// The graphicsDevice argument is ignored here, so null is accepted; XNA throws
        /// ArgumentNullException for a null device.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Width = width;
            Height = height;
            pixels = new Color[width * height];
        }

        internal Texture2D(Bitmap image)
        {
            Width = image.Width;
            Height = image.Height;
            bitmap = Padded(ReadArgb(image, PixelFormat.Format32bppArgb), Width, Height);
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// Only a Color array works here, because Array.Copy throws ArrayTypeMismatchException for
        /// any other element type; XNA also accepts other element types of the surface format's
        /// size, such as uint.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            pixels = new Color[Width * Height];
            Array.Copy(data, pixels, pixels.Length);
            DropBitmaps();
        }

        /// <summary>
        /// As in SetData, only a Color array can receive the pixels here, unlike XNA.
        /// </summary>
        public void GetData<T>(T[] data) where T : struct
        {
            if (pixels == null)
            {
                int[] argb = ReadArgb(bitmap, PixelFormat.Format32bppArgb);
                pixels = new Color[Width * Height];
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        int c = argb[(y + 1) * (Width + 2) + x + 1];
                        pixels[y * Width + x] = new Color((byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(c >> 24));
                    }
                }
            }
            Array.Copy(pixels, data, pixels.Length);
        }

        /// <summary>
        /// The source rectangle scaled by 0.8 to the power levelX and levelY, with a one-pixel
        /// border of repeated edge pixels. Parts are dropped all at once past a budget of pixels.
        /// </summary>
        internal Bitmap Part(Rectangle source, int levelX, int levelY)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("Texture2D");
            }
            long key = ((long)(source.X & 0x1FFF) << 49) | ((long)(source.Y & 0x1FFF) << 36) | ((long)(source.Width & 0x1FFF) << 23)
                       | ((long)(source.Height & 0x1FFF) << 10) | (long)(levelX << 5) | (long)levelY;
            Bitmap part;
            if (!parts.TryGetValue(key, out part))
            {
                if (bitmap == null)
                {
                    int[] argb = new int[pixels.Length];
                    for (int i = 0; i < argb.Length; i++)
                    {
                        argb[i] = (int)pixels[i].PackedValue;
                    }
                    bitmap = Padded(argb, Width, Height);
                }
                int w = Math.Max(1, (int)Math.Round(source.Width * Math.Pow(0.8, levelX)));
                int h = Math.Max(1, (int)Math.Round(source.Height * Math.Pow(0.8, levelY)));
                part = new Bitmap(w + 2, h + 2, PixelFormat.Format32bppPArgb);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(part))
                {
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    g.DrawImage(bitmap, new System.Drawing.Rectangle(1, 1, w, h), source.X + 1, source.Y + 1, source.Width, source.Height, GraphicsUnit.Pixel);
                }
                int[] inner = ReadArgb(part, PixelFormat.Format32bppPArgb);
                for (int y = 1; y <= h; y++)
                {
                    inner[y * (w + 2)] = inner[y * (w + 2) + 1];
                    inner[y * (w + 2) + w + 1] = inner[y * (w + 2) + w];
                }
                Array.Copy(inner, w + 2, inner, 0, w + 2);
                Array.Copy(inner, h * (w + 2), inner, (h + 1) * (w + 2), w + 2);
                Write(part, inner, PixelFormat.Format32bppPArgb);

                if (partPixels > PartBudget)
                {
                    foreach (Texture2D texture in withParts)
                    {
                        texture.DropParts();
                    }
                    withParts.Clear();
                }
                if (parts.Count == 0)
                {
                    withParts.Add(this);
                }
                parts[key] = part;
                partPixels += part.Width * part.Height;
            }
            return part;
        }

        /// <summary>
        /// Internal in this stub; XNA's Texture2D has a public Dispose.
        /// </summary>
        internal void Dispose()
        {
            disposed = true;
            pixels = null;
            DropBitmaps();
        }

        void DropBitmaps()
        {
            withParts.Remove(this);
            if (bitmap != null)
            {
                bitmap.Dispose();
                bitmap = null;
            }
            DropParts();
        }

        void DropParts()
        {
            foreach (Bitmap part in parts.Values)
            {
                partPixels -= part.Width * part.Height;
                part.Dispose();
            }
            parts.Clear();
        }

        static Bitmap Padded(int[] argb, int width, int height)
        {
            int[] padded = new int[(width + 2) * (height + 2)];
            for (int y = 0; y < height + 2; y++)
            {
                for (int x = 0; x < width + 2; x++)
                {
                    padded[y * (width + 2) + x] = argb[Math.Min(Math.Max(y - 1, 0), height - 1) * width + Math.Min(Math.Max(x - 1, 0), width - 1)];
                }
            }
            Bitmap bitmap = new Bitmap(width + 2, height + 2, PixelFormat.Format32bppPArgb);
            Write(bitmap, padded, PixelFormat.Format32bppArgb);
            return bitmap;
        }

        static int[] ReadArgb(Bitmap image, PixelFormat format)
        {
            int[] argb = new int[image.Width * image.Height];
            BitmapData locked = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, format);
            Marshal.Copy(locked.Scan0, argb, 0, argb.Length);
            image.UnlockBits(locked);
            return argb;
        }

        static void Write(Bitmap image, int[] argb, PixelFormat format)
        {
            BitmapData locked = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, format);
            Marshal.Copy(argb, 0, locked.Scan0, argb.Length);
            image.UnlockBits(locked);
        }
    }

    /// <summary>
    /// An effect whose parameters keep the values set on them; its passes draw nothing different.
    /// </summary>
    public class Effect
    {
        internal Effect()
        {
            Parameters = new EffectParameterCollection();
            CurrentTechnique = new EffectTechnique();
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechnique CurrentTechnique { get; private set; }

        /// <summary>
        /// Begin and End here, and those of EffectPass below, do nothing, so no shader ever affects
        /// drawing; in XNA they apply the effect's technique to the drawing between them.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public sealed class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        /// <summary>
        /// Any name that has not been seen creates and keeps a new parameter here; XNA returns null
        /// for a name the effect does not declare.
        /// </summary>
        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                if (!parameters.TryGetValue(name, out parameter))
                {
                    parameters[name] = parameter = new EffectParameter();
                }
                return parameter;
            }
        }
    }

    public sealed class EffectParameter
    {
        float value;

        public void SetValue(float value)
        {
            this.value = value;
        }

        public float GetValueSingle()
        {
            return value;
        }
    }

    public sealed class EffectTechnique
    {
        public EffectPassCollection Passes { get; private set; }

        internal EffectTechnique()
        {
            Passes = new EffectPassCollection();
        }
    }

    public sealed class EffectPassCollection
    {
        readonly EffectPass pass = new EffectPass();

        /// <summary>
        /// Every index gives the same single pass here; XNA holds the technique's own passes and
        /// throws for an index outside them.
        /// </summary>
        public EffectPass this[int index]
        {
            get { return pass; }
        }
    }

    public sealed class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }
}
