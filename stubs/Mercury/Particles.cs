// Stand-in for ProjectMercury (the particle library): the release values and the particle state
// that emitters, modifiers and renderers share. Only what the game uses.
using Microsoft.Xna.Framework;

namespace ProjectMercury
{
    /// <summary>
    /// A release value: each particle gets Value plus or minus up to Variation.
    /// </summary>
    public class VariableFloat
    {
        public float Value;
        public float Variation;

        internal float Sample(System.Random random)
        {
            return Value + Variation * (float)(random.NextDouble() * 2 - 1);
        }
    }

    /// <summary>
    /// A release colour (red, green, blue from 0 to 1).
    /// </summary>
    public class VariableFloat3
    {
        public Vector3 Value;
    }

    /// <summary>
    /// One live particle. Age runs from 0 at release to 1 at the end of the emitter's term.
    /// </summary>
    internal class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Lived;
        public float Age;
        public float Scale;
        public float Opacity;
        public Vector3 Colour;
        public float Rotation;
    }
}
