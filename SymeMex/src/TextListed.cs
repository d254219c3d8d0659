/*
 * Shows a line of text as a list entry by wrapping a Text object and implementing Listed directly
 * rather than through BaseListed. Its hooks are therefore not virtual, and Update, HandleInput and
 * the select and focus hooks do nothing. Each Draw works out the text position again from
 * Rectangle and the stored origin, then draws with the text color passed through CyraRen.By
 * together with Opacity.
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
    public class TextListed : Listed
    {
        private Text text;

        public bool InView { get; set; }

        public RectangleF Rectangle { get; set; }
        public float Scale { get; set; }
        public float Opacity { get; set; }

        public int Index { get; set; }

        private ImageOrigin Origin;

        public TextListed(Font font, string text, ImageOrigin origin, Color color)
        {
            this.Origin = origin;

            this.text = new Text(font, text, origin);
            this.text.Color = color;

            this.InView = true;
            this.Active = true;
            this.Hidden = false;

        }

        public void Update() { }
        public void HandleInput() { }

        /// <summary>
        /// Position is set on every draw, so moving Rectangle between frames moves the text.
        /// Opacity is not set in the constructor, so it is 0 until assigned.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            text.Position = ImageOriginsCollection.GetOrigin(Rectangle, Origin);
            text.DrawColored(spriteBatch, CyraRen.By(text.Color, Opacity));
        }

        // Listed Interface Methods

        public bool Active { get; set; }
        public bool Hidden { get; set; }

        public bool Focused { get; set; }
        public bool Selected { get; set; }

        public void Select() { }
        public void DeSelect() { }
        public void Focus() { }
        public void DeFocus() { }
    }
}
