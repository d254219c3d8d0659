/*
 * Holds a set of Sprite objects and shows one at a time through the inherited animation state.
 * SetSprite copies the chosen sprite's entry, animation, length, pose flag, rectangle and origin
 * into this object. Drawing then uses the chosen sprite's texture, origin and effects with this
 * object's position, rotation, colour, scale and currentrect. Update advances only the chosen
 * sprite.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class MultipleSprite : FullSpriteManagerBase, FullComponent
    {
        public float Depth;
        /// <summary>
        /// Fixed-size slots created empty; callers fill them, and SetSprite needs the chosen slot
        /// filled.
        /// </summary>
        public Sprite[] Sprites;
        public Sprite CurrentSprite;

        /// <summary>
        /// Set from the chosen sprite by SetSprite and used by CheckHit; the draw calls read
        /// CurrentSprite.Origin instead.
        /// </summary>
        public Position Origin = new Position();


        public MultipleSprite(int limit)
            : base()
        {
            Sprites = new Sprite[limit];
            Rotation = 0f;
            Scale = 1f;
            Color = Color.White;
            Position = Vector2.Zero;
        }

        public MultipleSprite(int limit, AnimationManager anim)
            : base()
        {
            Sprites = new Sprite[limit];
            Rotation = 0f;
            Scale = 1f;
            Color = Color.White;
            Position = Vector2.Zero;
            // Registers with the manager only when one is given.
            if (anim != null) anim.AddAnimation(this);
        }

        #region Drawing Components

        public bool CheckHit(Vector2 point)
        {
            // Local-to-world transform as drawn: scale including Entry.CurrentScale, then
            // rotation, then a move to Position; the leading zero translation changes nothing.
            Matrix m =
                    Matrix.CreateTranslation(new Vector3(0, 0, 0)) *
                Matrix.CreateScale(Scale * Entry.CurrentScale) *
                Matrix.CreateRotationZ(Rotation) *
                Matrix.CreateTranslation(new Vector3(Position,0f)); 
            // Sprite bounds in local space, shifted so Origin sits at (0,0) and sized from the
            // chosen sprite's current rectangle.
            Rectangle r = new Rectangle(-(int)Origin.X,
                -(int)Origin.Y,
                CurrentSprite.currentrect.Width, CurrentSprite.currentrect.Height);

            // The inverse maps the world point into that local space; its coordinates are
            // truncated to whole pixels before the containment test.
            Vector2 newPoint = Vector2.Transform(point, Matrix.Invert(m));

            if (r.Contains((int)newPoint.X, (int)newPoint.Y))
            {
                return true;
            }
            else return false;
        }

        public void SetSprite(int index)
        {
                    CurrentSprite = Sprites[index];
                    Entry = CurrentSprite.Entry;
                    // Uses the sprite's stored length so its speed carries over, and restarts the
                    // run from this object's CurrentTime.
                    SetCurrentAnimation(CurrentSprite.CurrentAnimation, CurrentSprite.CurrentAnimationLength);
                    IsMultiplePoses = CurrentSprite.IsMultiplePoses;
                    currentrect = CurrentSprite.currentrect;
                    Origin = CurrentSprite.Origin;

        }

        public void Update()
        {
            // This object's own timers and queued changes are not advanced here.
            CurrentSprite.Update();
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(CurrentSprite.Entry.Texture, Position, currentrect.Rectangle, Color, Rotation, CurrentSprite.Origin, Scale * Entry.CurrentScale, CurrentSprite.currenteffects, Depth);
        }

        public void DrawInPosition(SpriteBatch sb, Vector2 position)
        {
            sb.Draw(CurrentSprite.Entry.Texture, position, currentrect.Rectangle, Color, Rotation, CurrentSprite.Origin, Scale * Entry.CurrentScale, CurrentSprite.currenteffects, Depth);
        }

        public void DrawFaded(SpriteBatch sb)
        {
            // Current pose drawn at 1.5 minus frameblend, above full strength for most of the
            // step, while the next pose fades in with frameblend; Scale here is not multiplied by
            // Entry.CurrentScale.
            sb.Draw(CurrentSprite.Entry.Texture, Position, currentrect.Rectangle, new Color(1.5f-frameblend,1.5f-frameblend,1.5f-frameblend,1.5f-frameblend), Rotation, CurrentSprite.Origin, Scale, CurrentSprite.currenteffects, Depth);
            // The next pose is drawn only when one exists; on the last frame only the current pose
            // shows.
            if (currentframe < CurrentAnimation.Frames.Length - 1)
                sb.Draw(CurrentSprite.Entry.Texture, Position, Entry.PosesRectangles[CurrentAnimation.Frames[currentframe+1]].Rectangle, new Color(frameblend,frameblend,frameblend,frameblend), Rotation, CurrentSprite.Origin, Scale, CurrentSprite.currenteffects, Depth);
        }

        public void DrawFadedInRectangle(SpriteBatch sb, Rectangle rect)
        {
            // Same blend as DrawFaded but stretched into rect, with no origin and no Scale.
            sb.Draw(CurrentSprite.Entry.Texture, rect, currentrect.Rectangle, new Color(1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend), Rotation, Vector2.Zero, CurrentSprite.currenteffects, Depth);
            if (currentframe < CurrentAnimation.Frames.Length - 1)
                sb.Draw(CurrentSprite.Entry.Texture, rect, Entry.PosesRectangles[CurrentAnimation.Frames[currentframe + 1]].Rectangle, new Color(frameblend,frameblend,frameblend,frameblend), Rotation, Vector2.Zero, CurrentSprite.currenteffects, Depth);
        }

        public void DrawInRectangle(SpriteBatch sb, Rectangle rect)
        {
            sb.Draw(CurrentSprite.Entry.Texture, rect, currentrect.Rectangle, Color, Rotation, Vector2.Zero, CurrentSprite.currenteffects, Depth);
        }

        public void DrawSingle(SpriteBatch sb)
        {
            // Draws through the chosen sprite's own state rather than this object's position,
            // colour and rectangle.
            CurrentSprite.Draw(sb);
        }

        public void DrawSingleInRectangle(SpriteBatch sb, Rectangle rectangle)
        {
            CurrentSprite.DrawInRectangle(sb, rectangle);
        }

        #endregion



    }
}
