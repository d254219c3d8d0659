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
    /// Rain drawn over a rectangle above the field. The number of drops released each frame follows
    /// Power, which the animation manager can change over time.
    /// </summary>
    public class Rain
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
        private int RainDrops;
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
        /// Est-ce qu'il pleut ?
        /// </summary>
        public bool Raining = true;
        /// <summary>
        /// Ration entre la hauteur du rectangle et la hauteur de la trainée de la goutte.
        /// </summary>
        private float HeightRatio = 1.5f;
        /// <summary>
        /// Constructeur permettant de générer l'objet sans pluie.
        /// </summary>
        public Rain()
        {
            // This constructor sets nothing else, so Graphics and the emitter stay unconfigured
            // and LoadContent or Draw cannot be used on this object.
            Raining = false;
        }

        /// <summary>
        /// Classe qui simule une pluie de particules.
        /// </summary>
        /// <param name="graphics">Gere permitant la transition des couleurs dans les textures</param>
        /// <param name="width">Largeur du champs des particules</param>
        /// <param name="height">Hauteur du champs des particules</param>
        /// <param name="raindrops">Nombre de goutte en simultanées</param>
        /// <param name="scale">Taille d'une particule</param>
        /// <param name="power">Volume de pluie</param>
        public Rain(GraphicsDeviceManager graphics, AnimationManager animationmanager, float width, float height, int raindrops, float scale, float power)
        {
            Graphics = graphics;
            Width = width;
            Height = height;
            RainDrops = raindrops;
            Scale = scale;
            Power.Value = power;
            emit.ParticleTextureAssetName = "Particles/BeamBlurred";
            ApplyEmitter();
            LinearGravityModifier Grav = new LinearGravityModifier();
            // Only downward acceleration of 250 units per second squared, so the drops fall
            // straight down.
            Grav.Gravity = new Vector2(00, 250);
            emit.Modifiers.Add(Grav);
            emit.Enabled = true;

            
            // Power is registered so animating it changes the release rate, which Update reads
            // again every frame.
            animationmanager.AddAnimation(Power);
        }

        public Rain(GraphicsDeviceManager graphics, AnimationManager animationmanager, float width, float height, int raindrops, float scale)
            : this(graphics, animationmanager, width, height, raindrops, scale, 0)
        {
            
        }

        /// <summary>
        /// Life and Quantity are worked out again from the new height, but the pool was sized by
        /// Initialise in LoadContent and is not created again here.
        /// </summary>
        public void SetSize(float width, float height)
        {
            Width = width;
            Height = height;
            ApplyEmitter();
        }
        public void SetPower(float power)
        {
            Power.Value = power;
            // This is the count per frame that keeps RainDrops on screen at 60 frames per second.
            // For example, 600 drops with a life of 2 and a power of 1 give 600 / 120 = 5 per
            // frame.
            Quantity = (int)((RainDrops / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                // The release quantity is kept at 1 while Raining is false, so nothing is emitted
                // but the emitter never holds zero.
                Quantity = 1;
                Raining = false;
            }
            else
            {
                Raining = true;
            }
            emit.ReleaseQuantity = Quantity;
        }
        public void ApplyEmitter()
        {
            // The life lets a drop cross the height at about 320 units per second. For example, a
            // height of 640 gives a life of 2 seconds.
            Life = Height / 320f;
            Quantity = (int)((RainDrops / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                Quantity = 1;
                Raining = false;
            }
            else
            {
                Raining = true;
            }
            emit.Width = Width;
            // The rectangle is 1.5 times the height, and with the trigger point above the field
            // the drops start off screen.
            emit.Height = Height * HeightRatio;
            // With Frame false, particles start anywhere inside the rectangle, not only on its
            // edges.
            emit.Frame = false;
            emit.ParticleTextureAssetName = "Particles/BeamBlurred";
            emit.ReleaseOpacity.Value = 1f;
            emit.ReleaseQuantity = Quantity;
            emit.ReleaseSpeed.Value = Speed;
            emit.ReleaseSpeed.Variation = 0;
            emit.ReleaseScale.Value = Scale;
            emit.ReleaseScale.Variation = Scale / 2;
            emit.ReleaseColour.Value = new Vector3(223 / 255f, 236 / 255f, 1);
            // The emitter is turned about half a turn so the beam texture lines up with the fall.
            emit.Rotation = -3.1415925f;
        }
        /// <summary>
        /// Chargement du contenu.
        /// </summary>
        /// <param name="Content">Gestionnaire de contenu</param>
        public void LoadContent(ContentManager Content)
        {
            emit.LoadContent(Content);
            // The pool is sized to RainDrops with the life at this moment, so ApplyEmitter or
            // SetSize must run before this call to take effect.
            emit.Initialise(RainDrops, Life);
            ren.GraphicsDeviceService = Graphics;
            ren.LoadContent(Content);
        }
        /// <summary>
        /// Mise à jour de la pluie.
        /// </summary>
        /// <param name="gameTime">Temps écoulé depuis le démarrage et l'instant</param>
        public void Update(GameTime gameTime)
        {
            // The release rate is worked out again every frame because the animation manager may
            // have changed Power since the last one.
            Quantity = (int)((RainDrops / (Life * 60)) * Power.Value);
            if (Quantity <= 0)
            {
                Quantity = 1;
                Raining = false;
            }
            else {
                Raining = true;
            }
            emit.ReleaseQuantity = Quantity;

            if (Raining)
            {
                // The trigger is only skipped when not raining, while the emitter still updates so
                // the live drops keep falling and die out.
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
