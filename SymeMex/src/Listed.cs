/*
 * Declares what a list entry exposes: view and hidden state, a RectangleF bound, scale, opacity
 * and an index, the Update, HandleInput and Draw calls, and Select/DeSelect and Focus/DeFocus
 * paired with their flags.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public interface Listed
    {
        bool InView { get; set; }
        RectangleF Rectangle { get; set; }
        float Scale { get; set; }
        float Opacity { get; set; }
        int Index { get; set; }

        void Update();
        void HandleInput();
        void Draw(SpriteBatch spriteBatch);

        bool Active { get; set; }
        bool Hidden { get; set; }
        bool Focused { get; set; }
        bool Selected { get; set; }
        void Select();
        void DeSelect();
        void Focus();
        void DeFocus();
    }
}
