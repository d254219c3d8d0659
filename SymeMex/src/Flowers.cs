using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace SymeMex
{
    /// <summary>
    /// Bursts of petals released on demand, with the same shape as Stars but with modifiers that
    /// grow, turn and recolour each petal over its life.
    /// </summary>
    public class Flowers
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
        private float Life = 1;

        /// <summary>
        /// Classe qui simule une pluie de particules.
        /// </summary>
        /// <param name="graphics">Gere permitant la transition des couleurs dans les textures</param>
        /// <param name="animationmanager">Gestionnaire de l'animation de l'objet</param>
        public Flowers(GraphicsDeviceManager graphics, AnimationManager animationmanager)
        {
            Graphics = graphics;
            emit.ParticleTextureAssetName = "Particles/petal";
            ApplyEmitter();
            // Each petal is turned to face the way it is moving.
            emit.Modifiers.Add(new TrajectoryRotationModifier());
            // Petals grow from 16 to 128 over their life, which overrides the release scale of 64
            // set in ApplyEmitter.
            emit.Modifiers.Add(new ScaleModifier { InitialScale = 16f, UltimateScale = 128f });
            // Opacity stays full for the first half of the life, then fades to zero.
            emit.Modifiers.Add(new OpacityInterpolatorModifier
            {
                InitialOpacity = 1f,
                MiddleOpacity = 1f,
                MiddlePosition = 0.5f,
                FinalOpacity = 0f
            });
            // Colour goes from green to white at mid-life, then to purple, which replaces the
            // white release colour.
            emit.Modifiers.Add(
                    new ColourInterpolatorModifier()
                    {
                        InitialColour = Color.Green.ToVector3(),
                        MiddleColour = Color.White.ToVector3(),
                        MiddlePosition = 0.5f,
                        FinalColour = Color.Purple.ToVector3(),
                    }
                );

            emit.Enabled = true;

            animationmanager.AddAnimation(Power);
        }
        public void ApplyEmitter()
        {
            emit.ParticleTextureAssetName = "Particles/petal";
            emit.ReleaseOpacity.Value = 1f;
            // Three petals per Trigger, each released at a speed between 32 and 64 with a
            // variation of 16.
            emit.ReleaseQuantity = 3;
            emit.ReleaseSpeed.Value = 48f;
            emit.ReleaseSpeed.Variation = 16f;
            emit.ReleaseScale.Value = 64f;
            emit.ReleaseScale.Variation = 0f;
            emit.ReleaseColour.Value = new Vector3(1, 1, 1);
        }
        /// <summary>
        /// Chargement du contenu.
        /// </summary>
        /// <param name="Content">Gestionnaire de contenu</param>
        public void LoadContent(ContentManager Content)
        {
            emit.LoadContent(Content);
            // A pool of 500 particles with a 1 second life allows about 166 triggers per second
            // before the pool is full.
            emit.Initialise(500, Life);
            // The graphics service must be set before the renderer loads its content.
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
        public void Draw(SpriteBatch spriteBatch, float opacity)
        {
            ren.RenderEmitter(emit, spriteBatch, opacity);
        }
    }
}
