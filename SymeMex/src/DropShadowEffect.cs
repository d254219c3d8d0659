/*
 * Loads the DropShadow shader through the content manager and exposes its Blur parameter as a
 * float. Getting and setting pass straight through to the effect parameter, so the shader holds
 * the value.
 */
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
    public class DropShadowEffect
    {
        public Effect Effect;

        public float Blur
        {
            get { return Effect.Parameters["Blur"].GetValueSingle(); }
            set { Effect.Parameters["Blur"].SetValue(value); }
        }

        public DropShadowEffect(ContentManager Content)
        {
            Effect = Content.Load<Effect>(@"Effects\DropShadow");
        }
    }
}
