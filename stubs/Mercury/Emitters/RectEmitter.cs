// Stand-in for ProjectMercury's rectangle emitter. Only what the game uses.
using System;
using Microsoft.Xna.Framework;

namespace ProjectMercury.Emitters
{
    /// <summary>
    /// Releases particles over a Width by Height rectangle centred on the trigger point: its
    /// outline when Frame is set, else anywhere inside. Rotation turns the rectangle and the
    /// particles it releases.
    /// </summary>
    public class RectEmitter : Emitter
    {
        public float Width;
        public float Height;
        public bool Frame;
        public float Rotation;

        internal override void Place(Particle particle)
        {
            float x = (float)Random.NextDouble() * Width;
            float y = (float)Random.NextDouble() * Height;
            if (Frame)
            {
                // A side is picked in proportion to its length, then the point is put on it.
                if (Random.NextDouble() * (Width + Height) < Width)
                    y = Random.Next(2) * Height;
                else
                    x = Random.Next(2) * Width;
            }
            x -= Width / 2;
            y -= Height / 2;
            float cos = (float)Math.Cos(Rotation), sin = (float)Math.Sin(Rotation);
            particle.Position += new Vector2(x * cos - y * sin, x * sin + y * cos);
            particle.Rotation = Rotation;
        }
    }
}
