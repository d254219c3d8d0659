/*
 * Holds instant animation steps and a wrapper that ties one drawable component to a list of
 * animations. SingleDrawableAnimation passes Update and Draw straight to its component; it only
 * stores its animations and does not run them itself. EndAnimation, DeactivateAnimation and
 * ChangeSpriteAnimation each do all their work in Begin and set their State to Ended there, so
 * their Update methods are empty. Each step keeps the start time it is given.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public interface DrawableAnimation
    {
        List<Animation> Animations { get; set; }
        void Update();
        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }

    public class SingleDrawableAnimation : DrawableAnimation
    {
        public FullComponent Item;
        public List<Animation> Animations { get; set; }
        public SingleDrawableAnimation(FullComponent item)
        {
            Item = item;
            Animations = new List<Animation>();
        }
        /// <summary>
        /// Starts the list with the given animation, so a component with one step needs no separate
        /// Add.
        /// </summary>
        public SingleDrawableAnimation(FullComponent item, Animation animation)
        {
            Item = item;
            Animations = new List<Animation>();
            Animations.Add(animation);
        }

        public void Update()
        {
            Item.Update();
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            Item.Draw(spriteBatch);
        }
    }

    public class EndAnimation : Animation
    {
        /// <summary>
        /// The animation that Begin forces to Ended along with this one.
        /// </summary>
        public Animation Animation;

        public float StartTime { get; set; }
        public AnimationState State { get; set; }

        public EndAnimation(Animation animation, float first)
        {
            Animation = animation;
            StartTime = first;
        }

        /// <summary>
        /// Ends both animations in the same call and ignores Current, so the wrapped animation gets
        /// no further Update from here.
        /// </summary>
        public void Begin(float Current)
        {
            Animation.State = AnimationState.Ended;
            State = AnimationState.Ended;
        }

        public void Update(float Current)
        {
            
        }
    }

    public class DeactivateAnimation : Animation
    {
        Activated Item;

        public float StartTime { get; set; }
        public AnimationState State { get; set; }

        public DeactivateAnimation(Activated item, float start)
        {
            Item = item;
            StartTime = start;
        }

        public DeactivateAnimation(Activated item) : this(item, -1)
        {

        }

        /// <summary>
        /// Turns the item off and ends in the same call, so the change happens the moment the step
        /// begins.
        /// </summary>
        public void Begin(float Current)
        {
            Item.Active = false;
            State = AnimationState.Ended;
        }

        public void Update(float Current)
        {

        }
    }

    public class ChangeSpriteAnimation : Animation
    {
        MultipleSprite Item;
        int Index;

        public float StartTime { get; set; }
        public AnimationState State { get; set; }

        public ChangeSpriteAnimation(MultipleSprite item, int index, float start)
        {
            Item = item;
            Index = index;
            StartTime = start;
        }

        public ChangeSpriteAnimation(MultipleSprite item, int index) : this(item, index, -1)
        {

        }

        /// <summary>
        /// Shows the pose at Index through SetSprite and ends at once; Current is unused.
        /// </summary>
        public void Begin(float Current)
        {
            Item.SetSprite(Index);
            State = AnimationState.Ended;
        }

        public void Update(float Current)
        {

        }
    }
}
