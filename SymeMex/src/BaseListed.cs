/*
 * Gives list entries a common base for the Listed contract: state lives in auto-properties, and
 * the per-frame, select and focus hooks are empty virtual methods that subclasses override.
 * Nothing here sets Focused or Selected, so they stay false unless a caller or subclass changes
 * them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

// My Libraries
using SymeMex;

namespace SymeMex
{
    public class BaseListed : Listed
    {
        public bool InView { get; set; }

        public RectangleF Rectangle { get; set; }
        public float Scale { get; set; }
        public float Opacity { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// Each entry starts active, in view and not hidden, while Scale, Opacity and Index start
        /// at zero.
        /// </summary>
        public BaseListed()
        {
            this.Active = true;
            this.InView = true;
            this.Hidden = false;
        }

        public virtual void Update() { }
        public virtual void HandleInput() { }

        public virtual void Draw(SpriteBatch spriteBatch) { }

        public bool Active { get; set; }
        public bool Hidden { get; set; }

        public bool Focused { get; set; }
        public bool Selected { get; set; }

        public virtual void Select() { }
        public virtual void DeSelect() { }
        public virtual void Focus() { }
        public virtual void DeFocus() { }
    }
}
