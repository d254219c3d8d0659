using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace SymeMex
{
    /// <summary>
    /// Bursts of particles released on demand at a given point; it never releases anything by
    /// itself, so Trigger must be called for each burst.
    /// </summary>
    public class Stars
    {
        /// <summary>
        /// Gere permitant la transition des couleurs dans les textures.
        /// </summary>
        private GraphicsDeviceManager Graphics;
        /// <summary>
        /// Emetteur Mercury qui gère les particules.
        /// </summary>
        public Emitter emit = new Emitter();
        /// <summary>
        /// Gère le mode de rendu particulaire.
        /// </summary>
        private SpriteBatchRenderer ren = new SpriteBatchRenderer();
        /// <summary>
        /// // Vitesse d'une particule dans l'air
        /// </summary>
        private float Speed = 50;

        /// <summary>
        /// Volume de pluie.
        /// </summary>
        public FloatManager Power = new FloatManager(0f);
        /// <summary>
        /// Durée de vie des particules.
        /// </summary>
        private float Life = 1.25f;

        /// <summary>
        /// Classe qui simule une pluie de particules.
        /// </summary>
        /// <param name="graphics">Gere permitant la transition des couleurs dans les textures</param>
        /// <param name="animationmanager">Gestionnaire de l'animation de l'objet</param>
        public Stars(GraphicsDeviceManager graphics, AnimationManager animationmanager)
        {
            Graphics = graphics;
            emit.ParticleTextureAssetName = "Particles/FlowerBurst";
            ApplyEmitter();
            // The opacity stays at full until 80% of a particle's life and only then fades to
            // zero, so the stars vanish quickly at the end.
            OpacityInterpolatorModifier modif = new OpacityInterpolatorModifier();
            modif.InitialOpacity = 1;
            modif.MiddleOpacity = 1;
            modif.MiddlePosition = 0.8f;
            modif.FinalOpacity = 0;
            emit.Modifiers.Add(modif);
            emit.Enabled = true;

            // Power is registered with the animation manager so it can be animated, but nothing in
            // this class reads it.
            animationmanager.AddAnimation(Power);
        }
        public void ApplyEmitter()
        {
            // The texture name is set again here so that calling ApplyEmitter on its own still
            // leaves the emitter complete.
            emit.ParticleTextureAssetName = "Particles/FlowerBurst";
            emit.ReleaseOpacity.Value = 1f;
            emit.ReleaseQuantity = 10;
            emit.ReleaseSpeed.Value = Speed;
            emit.ReleaseSpeed.Variation = 50f;
            emit.ReleaseScale.Value = 32f;
            emit.ReleaseScale.Variation = 16f;
            emit.ReleaseColour.Value = new Vector3(1, 1, 1);
        }
        /// <summary>
        /// Chargement du contenu.
        /// </summary>
        /// <param name="Content">Gestionnaire de contenu</param>
        public void LoadContent(ContentManager Content)
        {
            emit.LoadContent(Content);
            // Room for 3500 live particles; at 10 per Trigger with a 1.25 second life, that allows
            // about 280 triggers per second before the pool runs out.
            emit.Initialise(3500, Life);
            // The renderer needs the graphics service before LoadContent, so this assignment must
            // stay ahead of it.
            ren.GraphicsDeviceService = Graphics;
            ren.LoadContent(Content);
        }

        public void Trigger(float x, float y)
        {
            emit.Trigger(new Vector2(x, y));
        }

        /// <summary>
        /// Mise à jour de la pluie.
        /// </summary>
        /// <param name="gameTime">Temps écoulé depuis le démarrage et l'instant</param>
        public void Update(GameTime gameTime)
        {
            emit.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Affichage de la pluie.
        /// </summary>
        /// <param name="spriteBatch">Gestionnaire de rendu des sprites</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            ren.RenderEmitter(emit, spriteBatch);
        }
        /// <summary>
        /// The opacity is passed to the renderer so the whole effect can be faded without touching
        /// the emitter settings.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float opacity)
        {
            ren.RenderEmitter(emit, spriteBatch, opacity);
        }
    }
}
