/*
 * Loads the Blur shader through the content manager and exposes its Blur parameter as a float
 * property. Reads and writes go straight to the effect parameter, so the Effect holds the value,
 * not this class.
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
    public class BlurEffect
    {
        public Effect Effect;

        public float Blur
        {
            get { return Effect.Parameters["Blur"].GetValueSingle(); }
            set { Effect.Parameters["Blur"].SetValue(value); }
        }

        public BlurEffect(ContentManager Content)
        {
            Effect = Content.Load<Effect>(@"Effects\Blur");
        }
    }
}
