/*
 * Runs two groups of animations against one clock that Update advances by each frame's elapsed
 * game time. The first group holds standalone animations; the second holds drawable animations,
 * each of which owns its own list of animations and is also drawn. Adding an animation turns its
 * StartTime from an offset into an absolute time on that clock, and begins it at once if it is
 * already due. Each Update begins the animations that have come due, updates the running ones and
 * drops the ended ones. A drawable animation is dropped once its list is empty, and Draw renders
 * whichever drawables remain.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class AnimationManager
    {
        private List<Animation> Animations = new List<Animation>();
        private List<DrawableAnimation> DrawableAnimations = new List<DrawableAnimation>();

        public int CountFrames;
        public float ElapsedTime;
        /// <summary>
        /// Seconds summed over every Update. This shared clock is passed to Begin and Update, and
        /// StartTime is compared against it.
        /// </summary>
        public float Current;
        private bool stop;
        private int counter;

        public AnimationManager()
        {

        }

        #region Non-Drawable Animations
        public void AddAnimation(Animation animation)
        {
            // StartTime is an offset on input and becomes an absolute time here. Adding the
            // same instance twice shifts it twice.
            animation.StartTime = Current + animation.StartTime;
            Animations.Add(animation);
            // An offset of zero or less begins the animation during the add. Otherwise the first
            // Update whose clock reaches the absolute time begins it. Example: Current 2.5 and
            // StartTime 0.5 give 3.0.
            if (Current >= animation.StartTime)
                animation.Begin(Current);
        }

        public void RemoveAnimation(Animation animation)
        {
            Animations.Remove(animation);
        }

        public void RemoveAnimation(int index)
        {
            Animations.RemoveAt(index);
        }

        public Animation GetAnimation(int index)
        {
            return Animations[index];
        }
        #endregion

        #region Drawable Animations
        public void AddDrawableAnimation(DrawableAnimation animation)
        {
            // Each child gets the same offset-to-absolute conversion as AddAnimation, so children
            // with different offsets start at staggered times.
            for (int a = 0; a < animation.Animations.Count; a++)
            {
                Animation anim = animation.Animations[a];
                anim.StartTime = Current + anim.StartTime;
                if (Current >= anim.StartTime)
                    anim.Begin(Current);
            }
            DrawableAnimations.Add(animation);
        }

        public void RemoveDrawableAnimation(DrawableAnimation animation)
        {
            DrawableAnimations.Remove(animation);
        }

        public void RemoveDrawableAnimation(int index)
        {
            DrawableAnimations.RemoveAt(index);
        }

        public DrawableAnimation GetDrawableAnimation(int index)
        {
            return DrawableAnimations[index];
        }
        #endregion

        public void Update(GameTime time)
        {
            ElapsedTime = (float)time.ElapsedGameTime.TotalSeconds;
            Current += (float)time.ElapsedGameTime.TotalSeconds;
            CountFrames++;
            // An animation begun in this pass is not updated until the next frame. A Paused
            // animation is neither updated nor removed, so it stays in the list.
            for (int a = 0; a < Animations.Count; a++)
            {
                Animation animation = Animations[a];
                if (animation.State == AnimationState.Animating)
                {
                    animation.Update(Current);
                }
                else if (animation.State == AnimationState.NotStarted)
                {
                    if (Current >= animation.StartTime)
                        animation.Begin(Current);
                }
                else if (animation.State == AnimationState.Ended)
                {
                    // Decrementing the index makes the loop revisit this slot, which now holds the
                    // element that shifted down into it.
                    Animations.RemoveAt(a);
                    a--;
                }
            }
            for (int a = 0; a < DrawableAnimations.Count; a++)
            {
                DrawableAnimation dr = DrawableAnimations[a];
                for (int b = 0; b < dr.Animations.Count; b++)
                {
                    Animation animation = dr.Animations[b];
                    if (animation.State == AnimationState.Animating)
                    {
                        animation.Update(Current);
                    }
                    else if (animation.State == AnimationState.NotStarted)
                    {
                        if (Current >= animation.StartTime)
                            animation.Begin(Current);
                    }
                    else if (animation.State == AnimationState.Ended)
                    {
                        dr.Animations.RemoveAt(b);
                        b--;
                    }
                }
                // Called every frame after its children are processed, including the frame in
                // which its last child is removed.
                dr.Update();
                // An empty drawable is removed here, including one added with no animations; such
                // a drawable survives exactly one Update.
                if (dr.Animations.Count == 0)
                {
                    DrawableAnimations.RemoveAt(a);
                    a--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int a = 0; a < DrawableAnimations.Count; a++)
            {
                DrawableAnimation anim = DrawableAnimations[a];
                anim.Draw(spriteBatch);
            }
        }
    }
}
