// Stand-in for ProjectMercury's emitters: Trigger releases particles, Update moves and ages them
// through the modifiers. Only what the game uses.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Modifiers;

namespace ProjectMercury.Emitters
{
    /// <summary>
    /// Releases particles at the trigger point, each in a random direction.
    /// </summary>
    public class Emitter
    {
        protected static readonly Random Random = new Random();

        public bool Enabled;
        public string ParticleTextureAssetName;
        public int ReleaseQuantity;
        public VariableFloat ReleaseSpeed = new VariableFloat();
        public VariableFloat ReleaseScale = new VariableFloat();
        public VariableFloat ReleaseOpacity = new VariableFloat();
        public VariableFloat3 ReleaseColour = new VariableFloat3();
        public List<Modifier> Modifiers = new List<Modifier>();

        internal Texture2D ParticleTexture;
        internal List<Particle> Particles = new List<Particle>();
        private int Budget;
        private float Term;

        /// <summary>
        /// Sets how many particles may live at once and how many seconds each one lives.
        /// </summary>
        public void Initialise(int budget, float term)
        {
            Budget = budget;
            Term = term;
        }

        public void LoadContent(ContentManager content)
        {
            ParticleTexture = content.Load<Texture2D>(ParticleTextureAssetName);
        }

        /// <summary>
        /// Releases ReleaseQuantity particles at the position, as far as the budget allows.
        /// </summary>
        public void Trigger(Vector2 position)
        {
            if (!Enabled)
                return;
            for (int i = 0; i < ReleaseQuantity && Particles.Count < Budget; i++)
            {
                double angle = Random.NextDouble() * Math.PI * 2;
                Particle particle = new Particle();
                particle.Position = position;
                particle.Velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * ReleaseSpeed.Sample(Random);
                particle.Scale = ReleaseScale.Sample(Random);
                particle.Opacity = ReleaseOpacity.Sample(Random);
                particle.Colour = ReleaseColour.Value;
                Place(particle);
                Particles.Add(particle);
            }
        }

        /// <summary>
        /// Lets a kind of emitter move or turn a new particle from the trigger point.
        /// </summary>
        internal virtual void Place(Particle particle)
        {
        }

        /// <summary>
        /// Moves and ages the particles by the seconds elapsed, drops the expired ones, then
        /// applies the modifiers.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            for (int i = Particles.Count - 1; i >= 0; i--)
            {
                Particle particle = Particles[i];
                particle.Lived += elapsedSeconds;
                if (particle.Lived >= Term)
                {
                    Particles.RemoveAt(i);
                    continue;
                }
                particle.Age = particle.Lived / Term;
                particle.Position += particle.Velocity * elapsedSeconds;
                foreach (Modifier modifier in Modifiers)
                {
                    modifier.Process(elapsedSeconds, particle);
                }
            }
        }
    }
}
