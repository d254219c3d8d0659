/*
 * Loads the Fade1 shader and wraps three of its float parameters, Completion, DistanceX and
 * DistanceY, as properties that read and write the effect directly. SetAll writes all three in one
 * call, so a single call sets the shader's whole fade state.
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
    public class FadeEffect
    {
        public Effect Effect;

        public float Completion
        {
            get { return Effect.Parameters["Completion"].GetValueSingle(); }
            set { Effect.Parameters["Completion"].SetValue(value); }
        }

        public float DistanceX
        {
            get { return Effect.Parameters["DistanceX"].GetValueSingle(); }
            set { Effect.Parameters["DistanceX"].SetValue(value); }
        }

        public float DistanceY
        {
            get { return Effect.Parameters["DistanceY"].GetValueSingle(); }
            set { Effect.Parameters["DistanceY"].SetValue(value); }
        }

        public FadeEffect(ContentManager Content)
        {
            Effect = Content.Load<Effect>(@"Effects\Fade1");
        }

        /// <summary>
        /// Assigns through the properties, so each value is written to the effect parameter of the
        /// same name. The values are not checked or clamped.
        /// </summary>
        public void SetAll(float completion, float distancex, float distancey)
        {
            this.Completion = completion;
            this.DistanceX = distancex;
            this.DistanceY = distancey;
        }
    }
}
