/*
 * Builds XNA textures by filling a width × height colour array in row-major order and uploading it
 * with SetData. The solid and random fills give every pixel one colour. Gradient maps each pixel
 * to a position according to the orientation, finds the pair of stops around it and eases each
 * colour channel between them with Easings.QuadInOut. The square orientation starts from
 * PercentSquare and can be reshaped with rounded corners (limit) and a round centre (innerlimit).
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    /// <summary>
    /// A colour placed on the gradient scale, where 0 is the start and 1 the end as Gradient
    /// measures it. Gradient's search takes the first stop whose Position exceeds the pixel's, so
    /// stops need ascending Position.
    /// </summary>
    public class GradientStop
    {
        public float Position;
        public Color Color;

        public GradientStop(float position, Color color)
        {
            this.Position = position;
            this.Color = color;
        }
    }

    public static class TextureCreator
    {
        /// <summary>
        /// All pixels share one opaque colour whose red, green and blue come from BaseGame.Random,
        /// so each call gives a new colour; the device comes from BaseGame.Graphics. The shorter
        /// overloads default height, then width, to 1.
        /// </summary>
        public static Texture2D RandomColor(int width, int height)
        {
            Color color = new Color((float)BaseGame.Random.NextDouble(), (float)BaseGame.Random.NextDouble(), (float)BaseGame.Random.NextDouble(), 1.0f);

            Texture2D texture = new Texture2D(BaseGame.Graphics.GraphicsDevice, width, height);
            Color[] colors = new Color[width * height];

            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = color;
            }
            texture.SetData<Color>(colors);
            return texture;
        }

        public static Texture2D RandomColor(int width)
        {
            return RandomColor(width, 1);
        }

        public static Texture2D RandomColor()
        {
            return RandomColor(1);
        }


        /// <summary>
        /// Same fill with a caller-given device and colour, and the same defaults of 1.
        /// </summary>
        public static Texture2D SolidColor(GraphicsDevice GraphicsDevice, Color color, int width, int height)
        {

            Texture2D texture = new Texture2D(GraphicsDevice, width, height);
            Color[] colors = new Color[width * height];

            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = color;
            }
            texture.SetData<Color>(colors);
            return texture;
        }
        
        public static Texture2D SolidColor(GraphicsDevice GraphicsDevice, Color color, int width)
        {
            return SolidColor(GraphicsDevice,color, width,1);
        }

        public static Texture2D SolidColor(GraphicsDevice GraphicsDevice, Color color)
        {
            return SolidColor(GraphicsDevice, color, 1);
        }


        /// <summary>
        /// limit and innerlimit only act in the Square orientation, and zero turns each off; the
        /// shorter overloads pass zero.
        /// </summary>
        public static Texture2D Gradient(GraphicsDevice GraphicsDevice, GradientStop[] GradientColors, int width, int height, GradientOrientation orientation, int limit, int innerlimit)
        {
            Texture2D texture = new Texture2D(GraphicsDevice, width, height);
            Color[] colors = new Color[width * height];

            for (int i = 0; i < colors.Length; i++)
            {
                float position = 0;
                if (orientation == GradientOrientation.Vertical)
                {
                    // Integer division gives the row first; for height 4 the rows get 0, 0.25, 0.5
                    // and 0.75, so 1 is never reached.
                    position = (float)(i / (width)) / (float)height;
                }
                else if (orientation == GradientOrientation.Horizontal)
                {
                    position = (float)(i % width) / (float)width;
                }
                else if (orientation == GradientOrientation.Radial)
                {
                    int pixelX = i % width;
                    int pixelY = i / width;
                    int x = width / 2;
                    int y = height / 2;
                    double distance = Math.Sqrt(((x - pixelX) * (x - pixelX)) + ((y - pixelY) * (y - pixelY)));
                    // The y terms cancel, so the scale is half the width: on 100 × 100 the edge
                    // midpoints get 1 and the corners about 1.41, where, with stops no higher than
                    // 1, both ends of the blend are the last stop's colour.
                    double distance_max = Math.Sqrt(((x) * (x)) + ((y - y) * (y - y)));
                    position = (float)distance / (float)distance_max;
                }
                else if (orientation == GradientOrientation.Square)
                {
                    int pixelX = i % width;
                    int pixelY = i / width;
                    // PercentSquare gives 0 at the centre and 1 on the border; the blocks below
                    // override it near the corners and in the centre.
                    position = PercentSquare(width, height, pixelX, pixelY);
                    // Each corner block measures distance from a point inset by limit on both
                    // axes; the formula reduces to (distance + half width − limit) / half width,
                    // so the arc of radius limit around that point reaches 1 and the corner rounds
                    // off. Example: width 100, limit 10: pixel (9, 9) gives about 0.83, near
                    // PercentSquare's 0.82, and pixel (0, 0) about 1.08 instead of 1.
                    if (limit > 0)
                    {
                        if (pixelX < limit && pixelY < limit)
                        {
                            int x = limit;
                            int y = limit;
                            float distance = (float)Math.Sqrt(((pixelX - x) * (pixelX - x)) + ((pixelY - y) * (pixelY - y)));
                            float distance_max = width / 2;
                            position = distance / limit * (limit / distance_max) + (distance_max - limit) / distance_max;
                        }
                        if (pixelX > width - limit && pixelY > height - limit)
                        {
                            int x = width - limit;
                            int y = height - limit;
                            float distance = (float)Math.Sqrt(((pixelX - x) * (pixelX - x)) + ((pixelY - y) * (pixelY - y)));
                            float distance_max = width / 2;
                            position = distance / limit * (limit / distance_max) + (distance_max - limit) / distance_max;
                        }
                        if (pixelX > width - limit && pixelY < limit)
                        {
                            int x = width - limit;
                            int y = limit;
                            float distance = (float)Math.Sqrt(((pixelX - x) * (pixelX - x)) + ((pixelY - y) * (pixelY - y)));
                            float distance_max = width / 2;
                            position = distance / limit * (limit / distance_max) + (distance_max - limit) / distance_max;
                        }
                        if (pixelX < limit && pixelY > height - limit)
                        {
                            int x = limit;
                            int y = height - limit;
                            float distance = (float)Math.Sqrt(((pixelX - x) * (pixelX - x)) + ((pixelY - y) * (pixelY - y)));
                            float distance_max = width / 2;
                            position = distance / limit * (limit / distance_max) + (distance_max - limit) / distance_max;
                        }
                    }
                    // Inside the open square of half-side innerlimit around the centre the
                    // innerlimit factors cancel, leaving distance from the centre over half the
                    // width, a round core: on width 100, offset (5, 5) gets about 0.14 where
                    // PercentSquare gives 0.1. It runs after the corner blocks and wins over them.
                    if (innerlimit > 0 && pixelX > (width / 2) - innerlimit && pixelY > (height / 2) - innerlimit && pixelX < (width / 2) + innerlimit && pixelY < (height / 2) + innerlimit)
                    {
                        int x = width / 2;
                        int y = height / 2;
                        float distance = (float)Math.Sqrt(((pixelX - x) * (pixelX - x)) + ((pixelY - y) * (pixelY - y)));
                        float distance_max = width  / 2;
                        position = distance / innerlimit * (innerlimit / distance_max);
                    }
                }

                // First guess assumes evenly spaced stops: with n stops the index is position × (n
                // − 1), clamped to the last stop. On the last stop the initial colour is read
                // before the decrement, so the pair becomes (last, last).
                int stopIndex = (int)(position * (GradientColors.Length - 1));
                if (stopIndex > GradientColors.Length - 1)
                    stopIndex = GradientColors.Length - 1;

                Color ColorInitial = GradientColors[stopIndex].Color;
                if (stopIndex == GradientColors.Length - 1) stopIndex--;
                Color ColorFinal = GradientColors[stopIndex + 1].Color;
                float p = 1.0f / (GradientColors.Length - 1);
                float p_initial = stopIndex * p;

                // The search replaces the guess using real Positions: the first stop above
                // position ends the pair, the one before starts it, and p is their gap. Stops at
                // 0, 0.5 and 1 with position 0.75 give p_initial 0.5, p 0.5 and o 0.5. If stop 0
                // is already above, p is 0, which the guard below never divides by; if no stop is
                // above, the guess stands.
                for (int j = 0; j < GradientColors.Length; j++)
                {
                    GradientStop gs = GradientColors[j];

                    if (gs.Position > position)
                    {
                        stopIndex = j - 1;
                        if (stopIndex < 0) stopIndex = 0;
                        if (stopIndex > GradientColors.Length - 1) stopIndex = GradientColors.Length - 1;
                        ColorInitial = GradientColors[stopIndex].Color;
                        if (stopIndex == GradientColors.Length - 1) stopIndex--;
                        ColorFinal = GradientColors[stopIndex + 1].Color;
                        p_initial = GradientColors[stopIndex].Position;
                        p = GradientColors[j].Position - p_initial;
                        break;
                    }
                }

                // Below the first stop the first colour holds.
                float o = position < p_initial ? 0 : (position - p_initial) / p;
                Vector4 iv = ColorInitial.ToVector4();
                Vector4 fv = ColorFinal.ToVector4();
                // Each channel, alpha included, is eased separately between the pair's colours
                // using o.
                float r = Easings.QuadInOut(o, iv.X, fv.X - iv.X, 1);
                float g = Easings.QuadInOut(o, iv.Y, fv.Y - iv.Y, 1);
                float b = Easings.QuadInOut(o, iv.Z, fv.Z - iv.Z, 1);
                float a = Easings.QuadInOut(o, iv.W, fv.W - iv.W, 1);

                colors[i] = new Color(r, g, b, a);
            }
            texture.SetData<Color>(colors);
            return texture;
        }

        public static Texture2D Gradient(GraphicsDevice GraphicsDevice, GradientStop[] GradientColors, int width, int height, GradientOrientation orientation, int limit)
        {
            return Gradient(GraphicsDevice, GradientColors, width, height, orientation, limit, 0);
        }

        public static Texture2D Gradient(GraphicsDevice GraphicsDevice, GradientStop[] GradientColors, int width, int height, GradientOrientation orientation)
        {
            return Gradient(GraphicsDevice, GradientColors, width, height, orientation, 0);
        }

        /// <summary>
        /// Picks whichever edge midpoint (top, right, bottom, left) is nearest (x, y) and returns
        /// the offset from the centre across that edge over half the size on that axis. For a
        /// square texture this equals the larger offset over half the size, so equal values form
        /// nested squares; strict comparisons keep the earlier edge on ties. Example: 100 × 100,
        /// pixel (90, 50) is nearest the right midpoint and gives 40 / 50 = 0.8.
        /// </summary>
        public static float PercentSquare(int width, int height, int x, int y)
        {
            int x_center = width / 2;
            int y_center = height / 2;
            double distance = 0;
            double distance_edge = Math.Sqrt(((x_center - x) * (x_center - x)) + ((-y) * (-y)));

            distance = Math.Sqrt(((x - x) * (x - x)) + ((y_center - y) * (y_center - y)));
            double distance_max = Math.Sqrt(((x_center - x_center) * (x_center - x_center)) + ((-y_center) * (-y_center)));

            double d2 = Math.Sqrt(((width - x) * (width - x)) + ((y_center - y) * (y_center - y)));
            if (d2 < distance_edge)
            {
                distance_edge = d2;
                distance = Math.Sqrt(((x_center - x) * (x_center - x)) + ((y - y) * (y - y)));
                distance_max = Math.Sqrt(((width - x_center) * (width - x_center)) + ((y_center - y_center) * (y_center - y_center)));
            }

            d2 = Math.Sqrt(((x_center - x) * (x_center - x)) + ((height - y) * (height - y)));
            if (d2 < distance_edge)
            {
                distance_edge = d2;
                distance = Math.Sqrt(((x - x) * (x - x)) + ((y_center - y) * (y_center - y)));
                distance_max = Math.Sqrt(((x_center - x_center) * (x_center - x_center)) + ((height - y_center) * (height - y_center)));
            }

            d2 = Math.Sqrt(((-x) * (-x)) + ((y_center - y) * (y_center - y)));
            if (d2 < distance_edge)
            {
                distance_edge = d2;
                distance = Math.Sqrt(((x_center - x) * (x_center - x)) + ((y - y) * (y - y)));
                distance_max = Math.Sqrt(((-x_center) * (-x_center)) + ((y_center - y_center) * (y_center - y_center)));
            }
            return (float)distance / (float)distance_max;
        }
    }
}
