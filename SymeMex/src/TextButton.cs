/*
 * Wraps a Text as a clickable button, and the position, scale and colour it exposes all read and
 * write that Text. HandleInput hit-tests the mouse against the text with Padding, claims an
 * uncaptured left click through BaseGame and raises Click. When the pointer enters or leaves, it
 * starts a colour or scale animation on the Text if Coloring or Scaling is on. Update only clears
 * Click, and the draw methods render the Text as it stands.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    /// <summary>
    /// A text button that can scale and recolour itself when the pointer enters or leaves.
    /// </summary>
    public class TextButton : Button, Positioned, Scaled, Colored
    {
        /// <summary>
        /// Whether the pointer was over the button at the last HandleInput, so animations start
        /// only on entering or leaving and are not restarted every frame.
        /// </summary>
        private bool ontop = false;
        public bool Click = false;
        /// <summary>
        /// These setters change the Text directly and leave ScaleFrom and ColorFrom untouched, so
        /// the next time the pointer leaves, the button returns to those values.
        /// </summary>
        public Vector2 Position
        {
            get { return Content.Position; }
            set { Content.Position = value; }
        }
        public float Scale
        {
            get { return Content.Scale; }
            set { Content.Scale = value; }
        }
        public Color Color 
        {
            get { return Content.Color; }
            set { Content.Color = value; }
        }
        public Text Content { get; set; }
        /// <summary>
        /// Duration given to every colour and scale animation, both on entering and on leaving.
        /// </summary>
        public float Time = 0.3f;
        public Color ColorTo = Color.White;
        public Color ColorFrom = Color.White;
        /// <summary>
        /// No constructor sets this, so colour changes happen only if the caller turns them on.
        /// </summary>
        public bool Coloring = false;
        public float ScaleTo = 1f;
        public float ScaleFrom = 1f;
        public bool Scaling = false;
        /// <summary>
        /// Passed to the hit test together with the mouse position.
        /// </summary>
        public Margin Padding = new Margin(0, 0, 0, 0);
        public TextButton(Font font, AnimationManager animationmanager, string content, ImageOrigin origin)
        {
            Content = new Text(font, animationmanager, content, origin);
        }
        public TextButton(Font font, AnimationManager animationmanager, string content)
            : this(font, animationmanager, content, ImageOrigin.Center)
        {

        }
        /// <summary>
        /// ScaleFrom stays at 1 and Content.Scale is not set, so hovering animates the text to
        /// exactly scaleto.
        /// </summary>
        public TextButton(Font font, AnimationManager animationmanager, float scaleto, string content, ImageOrigin origin)
        {
            Content = new Text(font, animationmanager, content, origin);
            ScaleTo = scaleto;
            Scaling = true;
        }
        public TextButton(Font font, AnimationManager animationmanager, float scaleto, string content)
            : this(font, animationmanager, scaleto, content, ImageOrigin.Center)
        {

        }
        /// <summary>
        /// The text starts at scalefrom and grows to scalefrom times scaleto, for example 2 and 1.5
        /// give 3.
        /// </summary>
        public TextButton(Font font, AnimationManager animationmanager, float scalefrom, float scaleto, string content, ImageOrigin origin)
        {
            Content = new Text(font, animationmanager, content, origin);
            Content.Scale = scalefrom;
            ScaleFrom = scalefrom;
            ScaleTo = scaleto;
            Scaling = true;
        }
        public TextButton(Font font, AnimationManager animationmanager, float scalefrom, float scaleto, string content)
            : this(font, animationmanager, scalefrom, scaleto, content, ImageOrigin.Center)
        {

        }
        /// <summary>
        /// Uses the shared BaseGame.Font rather than a font passed in.
        /// </summary>
        public TextButton(AnimationManager animationmanager, float scalefrom, float scaleto,string content, ImageOrigin origin)
        {
            Content = new Text(BaseGame.Font, animationmanager, content, origin); 
            Content.Scale = scalefrom;
            ScaleFrom = scalefrom;
            ScaleTo = scaleto;
            Scaling = true;
        }
        public TextButton(AnimationManager animationmanager, float scalefrom, float scaleto, string content)
            : this(animationmanager, scalefrom, scaleto, content, ImageOrigin.Center)
        {

        }
        public void SetPosition(Vector2 position)
        {
            Content.Position = position;
        }
        public void SetScale(float scale)
        {
            Content.Scale = scale;
        }
        public void SetColor(Color color)
        {
            Content.Color = color;
        }
        public void Update()
        {
            // Click stays true only from the HandleInput that saw the click until the next Update
            // or HandleInput call.
            Click = false;
        }
        public void HandleInput()
        {
            bool hover = Content.SimpleCheckHit(BaseGame.MousePosition, Padding);
            // Cleared before the test, so a hover without a click, or a click on a captured mouse,
            // reports false.
            Click = false;
            // The click is ignored when another control has already captured the mouse this frame,
            // and claiming it stops later controls from reacting.
            if (hover && BaseGame.LeftClick && !BaseGame.MouseCaptured)
            {
                BaseGame.MouseCaptured = true;
                Click = true;
            }
            if (hover && !ontop)
            {
                if (Coloring)
                {
                    Content.ColorTo(ColorTo, Time);
                }
                if (Scaling)
                {
                    // ScaleTo is a multiplier of ScaleFrom. For example, a ScaleFrom of 1 and a
                    // ScaleTo of 1.2 grow the text to 1.2.
                    Content.ScaleTo(ScaleFrom * ScaleTo, Time);
                }
            }
            else if (!hover && ontop)
            {
                // On leaving, the button goes back to ColorFrom and ScaleFrom over the same Time.
                if (Coloring)
                {
                    Content.ColorTo(ColorFrom, Time);
                }
                if (Scaling)
                {
                    Content.ScaleTo(ScaleFrom, Time);
                }
            }
            // Stored after the branches so the next call compares with this one. Setting it
            // earlier would make both branches unreachable.
            ontop = hover;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            Content.Draw(spriteBatch); 
        }
        public virtual void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            // The alpha is faded from the current colour, so any colour animation in progress is
            // kept.
            Content.DrawColored(spriteBatch, CyraRen.By(Content.Color, opacity)); 
        }
    }
}
