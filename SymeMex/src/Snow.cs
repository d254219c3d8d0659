using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace SymeMex
{
    /// <summary>
    /// Snow built the same way as Rain, but slower, with a white texture and a weaker pull
    /// downward.
    /// </summary>
    public class Snow
    {
        /// <summary>
        /// Gere permitant la transition des couleurs dans les textures.
        /// </summary>
        private GraphicsDeviceManager Graphics;
        /// <summary>
        /// Largeur du champs des particules.
        /// </summary>
        private float Width;
        /// <summary>
        /// Hauteur du champs des particules.
        /// </summary>
        private float Height;
        /// <summary>
        /// Nombre de particules dans l'espace.
        /// </summary>
        private int Flakes;
        /// <summary>
        /// Taille d'une particules.
        /// </summary>
        private float Scale;
        /// <summary>
        /// Limite de particules affichables au temps T.
        /// </summary>
        private Int32 Quantity;
        /// <summary>
        /// Emetteur Mercury qui gère les particules.
        /// </summary>
        private RectEmitter emit = new RectEmitter();
        /// <summary>
        /// Gère le mode de rendu particulaire.
        /// </summary>
        private SpriteBatchRenderer ren = new SpriteBatchRenderer();
        /// <summary>
        /// // Vitesse d'une particule dans l'air
        /// </summary>
        private float Speed = 20;

        /// <summary>
        /// Volume de pluie.
        /// </summary>
        public FloatManager Power = new FloatManager(0f);
        /// <summary>
        /// Durée de vie des particules.
        /// </summary>
        private float Life = 1;

        /// <summary>
        /// Est-ce qu'il pleut ?
        /// </summary>
        public bool Snowing = true;
        /// <summary>
        /// Ration entre la hauteur du rectangle et la hauteur de la trainée de la goutte.
        /// </summary>
        private float HeightRatio = 1.5f;
        /// <summary>
        /// Constructeur permettant de générer l'objet sans pluie.
        /// </summary>
        public Snow()
        {
            // This constructor sets nothing else, so the object cannot load or draw.
            Snowing = false;
        }

        /// <summary>
        /// Classe qui simule une pluie de particules.
        /// </summary>
        /// <param name="graphics">Gere permitant la transition des couleurs dans les textures</param>
        /// <param name="width">Largeur du champs des particules</param>
        /// <param name="height">Hauteur du champs des particules</param>
        /// <param name="flakes">Nombre de goutte en simultanées</param>
        /// <param name="scale">Taille d'une particule</param>
        /// <param name="power">Volume de pluie</param>
        public Snow(GraphicsDeviceManager graphics, AnimationManager animationmanager, float width, float height, int flakes, float scale, float power)
        {
            Graphics = graphics;
            Width = width;
            Height = height;
            Flakes = flakes;
            Scale = scale;
            Power.Value = power;
            emit.ParticleTextureAssetName = "Particles/snow";
            ApplyEmitter();
            LinearGravityModifier Grav = new LinearGravityModifier();
            // Gravity of 20 against 250 for rain makes the flakes drift down slowly.
            Grav.Gravity = new Vector2(00, 20);
            emit.Modifiers.Add(Grav);
            emit.Enabled = true;

            animationmanager.AddAnimation(Power);
        }

        public Snow(GraphicsDeviceManager graphics, AnimationManager animationmanager, float width, float height, int flakes, float scale)
            : this(graphics, animationmanager, width, height, flakes, scale, 0)
        {
            
        }

        public void SetSize(float width, float height)
        {
            Width = width;
            Height = height;
            ApplyEmitter();
        }
        /// <summary>
        /// The release count is worked out from Power the same way as in Update, so a change shows
        /// at once and does not wait for the next frame.
        /// </summary>
        public void SetPower(float power)
        {
            Power.Value = power;
            // For example, 300 flakes with a life of 4 and a power of 0.5 give (300 / 240) * 0.5 =
            // 0.625, which becomes 0 after the cast and so stops the snow.
            Quantity = (int)((Flakes / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                Quantity = 1;
                Snowing = false;
            }
            else
            {
                Snowing = true;
            }
            emit.ReleaseQuantity = Quantity;
        }
        private void ApplyEmitter()
        {
            // The life lets a flake cross the height at about 95 units per second. For example, a
            // height of 475 gives a life of 5 seconds.
            Life = Height / 95f;
            Quantity = (int)((Flakes / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                // Quantity is held at 1 and Snowing is cleared, so the trigger in Update is
                // skipped.
                Quantity = 1;
                Snowing = false;
            }
            else
            {
                Snowing = true;
            }
            emit.Width = Width;
            // The emitter rectangle is 1.5 times the height, matching the trigger offset above the
            // field.
            emit.Height = Height * HeightRatio;
            emit.Frame = false;
            emit.ParticleTextureAssetName = "Particles/snow";
            emit.ReleaseOpacity.Value = 1f;
            emit.ReleaseQuantity = Quantity;
            emit.ReleaseSpeed.Value = Speed;
            emit.ReleaseSpeed.Variation = 0;
            emit.ReleaseScale.Value = Scale;
            emit.ReleaseScale.Variation = Scale / 2;
            emit.ReleaseColour.Value = new Vector3(1, 1, 1);
            // The same rotation as rain, so the texture faces the same way.
            emit.Rotation = -3.1415925f;
        }
        /// <summary>
        /// Chargement du contenu.
        /// </summary>
        /// <param name="Content">Gestionnaire de contenu</param>
        public void LoadContent(ContentManager Content)
        {
            emit.LoadContent(Content);
            // The pool size is the flake count with the life at this moment; a later SetSize does
            // not resize the pool.
            emit.Initialise(Flakes, Life);
            ren.GraphicsDeviceService = Graphics;
            ren.LoadContent(Content);
        }
        /// <summary>
        /// Mise à jour de la pluie.
        /// </summary>
        /// <param name="gameTime">Temps écoulé depuis le démarrage et l'instant</param>
        public void Update(GameTime gameTime)
        {
            // Worked out again every frame so that an animated Power takes effect.
            Quantity = (int)((Flakes / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                Quantity = 1;
                Snowing = false;
            }
            else
            {
                Snowing = true;
            }
            emit.ReleaseQuantity = Quantity;

            if (Snowing)
            {
                // The trigger sits above the field at 1.5 times the height, so flakes appear
                // before reaching view.
                emit.Trigger(new Vector2(0, -Height * HeightRatio));
            }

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

    }
}
