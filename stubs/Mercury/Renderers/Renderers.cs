// Stand-in for ProjectMercury's renderers: draws an emitter's particles with the game's
// SpriteBatch. Only what the game uses.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;

namespace ProjectMercury.Renderers
{
    public abstract class Renderer
    {
        public GraphicsDeviceManager GraphicsDeviceService;

        public void LoadContent(ContentManager content)
        {
        }
    }

    public class SpriteBatchRenderer : Renderer
    {
        public void RenderEmitter(Emitter emitter, SpriteBatch spriteBatch)
        {
            RenderEmitter(emitter, spriteBatch, 1f);
        }

        /// <summary>
        /// Draws each particle centred on its position, its scale being its size in pixels, tinted
        /// by its colour and faded by its opacity times the given one.
        /// </summary>
        public void RenderEmitter(Emitter emitter, SpriteBatch spriteBatch, float opacity)
        {
            Texture2D texture = emitter.ParticleTexture;
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            foreach (Particle particle in emitter.Particles)
            {
                Color colour = new Color(particle.Colour.X, particle.Colour.Y, particle.Colour.Z, particle.Opacity * opacity);
                spriteBatch.Draw(texture, particle.Position, null, colour, particle.Rotation, origin,
                    particle.Scale / texture.Width, SpriteEffects.None, 0f);
            }
        }
    }
}
