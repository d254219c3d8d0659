// Stand-in for ProjectMercury's modifiers: each one changes the live particles on every Update.
// Only what the game uses.
using System;
using Microsoft.Xna.Framework;

namespace ProjectMercury.Modifiers
{
    public abstract class Modifier
    {
        internal abstract void Process(float elapsedSeconds, Particle particle);

        /// <summary>
        /// Goes from initial to middle over [0, middlePosition] of the age, then from middle to
        /// final over the rest.
        /// </summary>
        internal static float Interpolate(float initial, float middle, float final, float middlePosition, float age)
        {
            if (age < middlePosition)
                return initial + (middle - initial) * age / middlePosition;
            return middle + (final - middle) * (age - middlePosition) / (1 - middlePosition);
        }
    }

    /// <summary>
    /// Adds Gravity (units per second squared) to each particle's velocity.
    /// </summary>
    public class LinearGravityModifier : Modifier
    {
        public Vector2 Gravity;

        internal override void Process(float elapsedSeconds, Particle particle)
        {
            particle.Velocity += Gravity * elapsedSeconds;
        }
    }

    /// <summary>
    /// Turns each particle to face the way it is moving.
    /// </summary>
    public class TrajectoryRotationModifier : Modifier
    {
        internal override void Process(float elapsedSeconds, Particle particle)
        {
            particle.Rotation = (float)Math.Atan2(particle.Velocity.Y, particle.Velocity.X);
        }
    }

    /// <summary>
    /// Scales each particle from InitialScale to UltimateScale over its life.
    /// </summary>
    public class ScaleModifier : Modifier
    {
        public float InitialScale;
        public float UltimateScale;

        internal override void Process(float elapsedSeconds, Particle particle)
        {
            particle.Scale = InitialScale + (UltimateScale - InitialScale) * particle.Age;
        }
    }

    public class OpacityInterpolatorModifier : Modifier
    {
        public float InitialOpacity;
        public float MiddleOpacity;
        public float MiddlePosition;
        public float FinalOpacity;

        internal override void Process(float elapsedSeconds, Particle particle)
        {
            particle.Opacity = Interpolate(InitialOpacity, MiddleOpacity, FinalOpacity, MiddlePosition, particle.Age);
        }
    }

    public class ColourInterpolatorModifier : Modifier
    {
        public Vector3 InitialColour;
        public Vector3 MiddleColour;
        public float MiddlePosition;
        public Vector3 FinalColour;

        internal override void Process(float elapsedSeconds, Particle particle)
        {
            float age = particle.Age;
            particle.Colour = new Vector3(
                Interpolate(InitialColour.X, MiddleColour.X, FinalColour.X, MiddlePosition, age),
                Interpolate(InitialColour.Y, MiddleColour.Y, FinalColour.Y, MiddlePosition, age),
                Interpolate(InitialColour.Z, MiddleColour.Z, FinalColour.Z, MiddlePosition, age));
        }
    }
}
