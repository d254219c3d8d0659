/*
 * Holds a string drawn with a SpriteFont-backed Font and measures it. It also keeps an origin
 * point worked out from the measured size and an ImageOrigin type. SetText stores the string and
 * re-measures through SetOrigin, giving Width, Height and Origin in unscaled font pixels. The draw
 * calls then pass Scale times Font.Scale to SpriteBatch.DrawString, which scales around that
 * origin. Before drawing, and in Update, the instance compares Font.Scale with the value it last
 * saw and re-measures when it has changed. Hit tests check a screen point against the same box,
 * either axis-aligned or through the inverse of the full transform.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace SymeMex
{
    public class Text : SpriteManagerBase, FullComponent
    {
        /// <summary>
        /// The text currently shown; it starts empty and is only replaced through SetText.
        /// </summary>
        private string Content = "";
        /// <summary>
        /// Measured size of Content in unscaled font pixels, truncated to whole numbers by
        /// SetOrigin.
        /// </summary>
        public int Width;
        public int Height;
        /// <summary>
        /// Size with the Font's scale applied but not this instance's own Scale.
        /// </summary>
        public float RatedWidth
        {
            get
            {
                return Width * Font.Scale;
            }
        }
        public float RatedHeight
        {
            get
            {
                return Height * Font.Scale;
            }
        }
        /// <summary>
        /// The point inside the unscaled text box that is placed at Position; rotation and scaling
        /// happen around it.
        /// </summary>
        public Vector2 Origin;
        public float Depth;
        public SpriteEffects currenteffects;
        public Font Font;
        /// <summary>
        /// Origin type chosen at construction. SetText(string) and UpdateOrigin reuse it, while
        /// SetText with a type argument uses that type once without storing it.
        /// </summary>
        private ImageOrigin OriginType;
        float PreviousScale = 1.0f;
        /// <summary>
        /// The Font.Scale value seen at the last check. A Font may be shared and rescaled through
        /// another reference, so the draw calls compare against this to know when to re-measure.
        /// </summary>
        float CurrentScale = 1.0f;
        //constructors
        public Text(Font font, string text, ImageOrigin origintype)
        {
            Font = font;
            OriginType = origintype;
            // SetOrigin reads Font, so Font must be assigned first.
            SetText(text, origintype);
        }
        public Text(Font font, string text) : this(font, text, ImageOrigin.Center) { }
        public Text(Font font) : this(font, "") { }

        public Text(Font font, AnimationManager anim, string text, ImageOrigin origintype)
        {
            Font = font;
            OriginType = origintype;
            SetText(text, origintype);
            // When a manager is given, the text registers itself with it; null skips registration.
            if (anim != null)
            {
                anim.AddAnimation(this);
            }
        }
        public Text(Font font, AnimationManager anim, string text) : this(font, anim, text, ImageOrigin.Center) { }
        public Text(Font font, AnimationManager anim) : this(font, anim, "") { }

        public Text(MeasuredFont font, string text, ImageOrigin origintype)
        {
            // A MeasuredFont is wrapped in a new Font around its SpriteFont, so texts built this
            // way never share one Font object.
            Font = new Font(font.SpriteFont);
            OriginType = origintype;
            SetText(text, origintype);
        }
        public Text(MeasuredFont font, string text) : this(font, text, ImageOrigin.Center) { }
        public Text(MeasuredFont font) : this(font, "") { }

        public Text(MeasuredFont font, AnimationManager anim, string text, ImageOrigin origintype)
        {
            Font = new Font(font.SpriteFont);
            OriginType = origintype;
            SetText(text, origintype);
            if (anim != null)
            {
                anim.AddAnimation(this);
            }
        }
        public Text(MeasuredFont font, AnimationManager anim, string text) : this(font, anim, text, ImageOrigin.Center) { }
        public Text(MeasuredFont font, AnimationManager anim) : this(font, anim, "") { }

        //text methods
        public void Update()
        {
            // Re-measures once per change of Font.Scale; calling this every frame keeps Width,
            // Height and Origin current even when nothing is drawn.
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
        }
        public bool SimpleCheckHit(Vector2 point)
        {
            // Axis-aligned test that ignores Rotation: the box is the measured size scaled by
            // Scale times Font.Scale, shifted left and up by the scaled origin. For example,
            // Position (100, 50), Origin (40, 10), Width 80, Height 20 and scaling 1 give x
            // 60..140 and y 40..60, edges included.
            float scale = Scale * Font.Scale;
            float CurrentLeftBorder = Position.X - Origin.X * scale;
            float CurrentRightBorder = CurrentLeftBorder + (Width * scale);
            float CurrentTopBorder = Position.Y - Origin.Y * scale;
            float CurrentBottomBorder = CurrentTopBorder + (Height * scale);

            if ((point.X >= CurrentLeftBorder && point.X <= CurrentRightBorder)
            && (point.Y >= CurrentTopBorder && point.Y <= CurrentBottomBorder))
            {
                return true;
            }
            return false;
        }
        public bool SimpleCheckHit(Vector2 point, Margin padding)
        {
            float scale = Scale * Font.Scale;
            // Padding is in screen pixels and is not scaled. Each side moves inward by its own
            // amount, because the right border is the unpadded left plus the scaled width minus
            // padding.Right.
            float CurrentLeftBorder = Position.X - Origin.X * scale + padding.Left;
            float CurrentRightBorder = CurrentLeftBorder + (Width * scale) - padding.Left - padding.Right;
            float CurrentTopBorder = Position.Y - Origin.Y * scale + padding.Top;
            float CurrentBottomBorder = CurrentTopBorder + (Height * scale) - padding.Top - padding.Bottom;

            if ((point.X >= CurrentLeftBorder && point.X <= CurrentRightBorder)
            && (point.Y >= CurrentTopBorder && point.Y <= CurrentBottomBorder))
            {
                return true;
            }
            return false;
        }
        public bool CheckHit(Vector2 point)
        {
            // Builds the world transform in XNA's row-vector order: scaling first, then rotation,
            // then translation to Position. The zero translation leaves the result unchanged.
            Matrix mainOrigin = Matrix.CreateTranslation(new Vector3(0, 0, 0));
            Matrix scalematrix = Matrix.CreateScale(Scale * Font.Scale);
            Matrix scalerotationmatrix = Matrix.CreateRotationZ(Rotation);
            Matrix translationmatrix = Matrix.CreateTranslation(new Vector3(Position, 0.0f));

            Matrix temp = mainOrigin * scalematrix * scalerotationmatrix * translationmatrix;

            // In local space the text spans from -Origin across its unscaled Width and Height.
            Rectangle Hitbox = new Rectangle((int)-Origin.X, (int)-Origin.Y, Width, Height);
            // The inverse transform takes the screen point into that local space, so rotated and
            // scaled text is tested correctly. The point is truncated to whole pixels, and
            // Rectangle.Contains excludes the right and bottom edges.
            Vector2 actualposition = Vector2.Transform(point, Matrix.Invert(temp));
            if (Hitbox.Contains((int)actualposition.X, (int)actualposition.Y))
            {
                return true;
            }
            return false;


        }
        public bool CheckHit(Vector2 point, Margin padding)
        {
            Matrix mainOrigin = Matrix.CreateTranslation(new Vector3(0, 0, 0));
            Matrix scalematrix = Matrix.CreateScale(Scale * Font.Scale);
            Matrix scalerotationmatrix = Matrix.CreateRotationZ(Rotation);
            Matrix translationmatrix = Matrix.CreateTranslation(new Vector3(Position, 0.0f));

            Matrix temp = mainOrigin * scalematrix * scalerotationmatrix * translationmatrix;


            // Here padding is in local, unscaled font pixels, so it grows and shrinks with the
            // text, unlike the padding in SimpleCheckHit.
            Rectangle Hitbox = new Rectangle((int)-Origin.X + padding.Left, (int)-Origin.Y + padding.Top, Width - padding.Left - padding.Right, Height - padding.Top - padding.Bottom);
            Vector2 actualposition = Vector2.Transform(point, Matrix.Invert(temp));
            if (Hitbox.Contains((int)actualposition.X, (int)actualposition.Y))
            {
                return true;
            }
            return false;
        }
        public string GetText()
        {
            return Content;
        }
        public void SetText(string text)
        {
            Content = text;
            // Re-measures with the stored origin type, so Width, Height and Origin match the new
            // string.
            SetOrigin(OriginType);
        }
        public void SetText(string text, ImageOrigin origintype)
        {
            Content = text;
            SetOrigin(origintype);
        }
        public void SetOrigin(ImageOrigin origintype)
        {
            // MeasureString gives the unscaled size. Origin and the hit boxes stay in this space
            // because DrawString applies scale around the origin.
            Vector2 currentDimensions = Font.SpriteFont.MeasureString(Content);
            Width = (int)currentDimensions.X;
            Height = (int)currentDimensions.Y;
            Origin = ImageOriginsCollection.GetOrigin(currentDimensions.X, currentDimensions.Y, origintype);
        }
        public void UpdateOrigin()
        {
            SetOrigin(OriginType);
        }
        //text draw methods
        /// <summary>
        /// Draws the text to the screen at it's default position
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
            // Scale is multiplied by Font.Scale, so changing a shared Font's scale resizes every
            // text that uses it.
            spriteBatch.DrawString(Font.SpriteFont, Content, Position, Color, Rotation, Origin, Scale * Font.Scale, currenteffects, Depth);
        }
        /// <summary>
        /// Draws the current text at a different position (DOES NOT MODIFY THE CURRENT POSITION)
        /// </summary>
        public void DrawInPosition(SpriteBatch spriteBatch, Vector2 position)
        {
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
            // Only the position passed in is used; Position is left unchanged.
            spriteBatch.DrawString(Font.SpriteFont, Content, position, Color, Rotation, Origin, Scale * Font.Scale, currenteffects, Depth);
        }
        /// <summary>
        /// Draws the text at it's default position with a color overlay
        /// </summary>
        public void DrawColored(SpriteBatch spriteBatch, Color color)
        {
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
            spriteBatch.DrawString(Font.SpriteFont, Content, Position, color, Rotation, Origin, Scale * Font.Scale, currenteffects, Depth);
        }
        /// <summary>
        /// Draws the text at a different position with a color overlay
        /// </summary>
        public void DrawColoredInPosition(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
            spriteBatch.DrawString(Font.SpriteFont, Content, position, color, Rotation, Origin, Scale * Font.Scale, currenteffects, Depth);
        }
        /// <summary>
        /// Draws the text at it's current position at a certain opacity
        /// </summary>
        public void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (Font.Scale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Font.Scale;
                UpdateOrigin();
            }
            // The tint comes from CyraRen.By applied to Color and opacity; everything else
            // matches Draw.
            spriteBatch.DrawString(Font.SpriteFont, Content, Position, CyraRen.By(Color, opacity), Rotation, Origin, Scale * Font.Scale, currenteffects, Depth);
        }
        //static function for drawing text without a text object
        public static void Draw(SpriteBatch spriteBatch, Font font, string text, Vector2 position, Color color, float scale, ImageOrigin origintype, float rotation)
        {
            // Measures the string on every call, since no instance keeps its size. Depth is 0 and
            // no sprite effects are applied.
            Vector2 currentSize = font.SpriteFont.MeasureString(text);
            Vector2 origin = ImageOriginsCollection.GetOrigin(currentSize.X, currentSize.Y, origintype);
            spriteBatch.DrawString(font.SpriteFont, text, position, color, rotation, origin, scale * font.Scale, SpriteEffects.None, 0);
        }
        public static void Draw(SpriteBatch spriteBatch, Font font, string text, Vector2 position, Color color, float scale, ImageOrigin origintype)
        {
            Vector2 currentSize = font.SpriteFont.MeasureString(text);
            Vector2 origin = ImageOriginsCollection.GetOrigin(currentSize.X, currentSize.Y, origintype);
            spriteBatch.DrawString(font.SpriteFont, text, position, color, 0.0f, origin, scale * font.Scale, SpriteEffects.None, 0);
        }
        public static void Draw(SpriteBatch spriteBatch, Font font, string text, Vector2 position, Color color, float scale)
        {
            Vector2 currentSize = font.SpriteFont.MeasureString(text);
            Vector2 origin = ImageOriginsCollection.GetOrigin(currentSize.X, currentSize.Y, ImageOrigin.Center);
            spriteBatch.DrawString(font.SpriteFont, text, position, color, 0.0f, origin, scale * font.Scale, SpriteEffects.None, 0);
        }
        public static void Draw(SpriteBatch spriteBatch, Font font, string text, Vector2 position, Color color)
        {
            Vector2 currentSize = font.SpriteFont.MeasureString(text);
            Vector2 origin = ImageOriginsCollection.GetOrigin(currentSize.X, currentSize.Y, ImageOrigin.Center);
            // This overload applies only the font's own scale.
            spriteBatch.DrawString(font.SpriteFont, text, position, color, 0.0f, origin, font.Scale, SpriteEffects.None, 0);
        }
    }
}
