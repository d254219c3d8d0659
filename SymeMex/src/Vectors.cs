/*
 * Returns a point jittered at random around a centre, using the game's shared random generator.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SymeMex
{
    public static class Vectors
    {
        /// <summary>
        /// Same range as Sprite.RandomizePosition: each coordinate is in [p - radius, p + radius -
        /// 1].
        /// </summary>
        public static Vector2 Randomize(Vector2 position, int radius)
        {
            return new Vector2(
                BaseGame.Random.Next(((int)position.X) - radius, ((int)position.X) + radius),
                BaseGame.Random.Next(((int)position.Y) - radius, ((int)position.Y) + radius));
        }
    }
}
