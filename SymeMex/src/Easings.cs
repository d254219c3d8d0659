/*
 * Easing curves in the t, b, c, d form: t is elapsed time, b the starting value, c the total
 * change and d the duration. Each returns b at t = 0 and b + c at t = d, following its own curve
 * in between. Most first divide t by d, or by d/2 for the in-out curves, so they work on a 0..1 or
 * 0..2 progress value. The in-out variants join an "in" half and an "out" half, which meet at b +
 * c/2 at the midpoint. The functions keep no state and work with any time source.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public static class Easings
    {
        /// <summary>
        /// Takes in parameters and outputs a float between the Begin and Total values
        /// </summary>
        /// <param name="t">Time in animation from variable Start to variable Last</param>
        /// <param name="b">Value of animated variable at Start</param>
        /// <param name="c">Total change of the animated variable</param>
        /// <param name="d">The length in time of the whole easing</param>
        /// <returns>A float between values Begin and Total representing the easing position</returns>
        public static float Linear(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }
        /// <summary>
        /// Computes in float and then casts, which truncates toward zero: t 1, b 0, c 10 and d 3
        /// give 3.33, returned as 3.
        /// </summary>
        public static int Linear(float t, int b, int c, float d)
        {
            return (int)(c * t / d + b);
        }
        public static float BounceOut(float t, float b, float c, float d)
        {
            // Four parabolic pieces on normalized time; 7.5625 is 2.75 squared, so the first piece
            // reaches exactly b + c at 1/2.75. Each later piece is a smaller arch whose low point
            // is .75, .9375 and .984375 of c, so the bounces shrink toward b + c.
            if ((t /= d) < (1 / 2.75f))
            {
                return c * (7.5625f * t * t) + b;
            }
            else if (t < (2 / 2.75))
            {
                return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + .75f) + b;
            }
            else if (t < (2.5f / 2.75f))
            {
                return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + .9375f) + b;
            }
            else
            {
                return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + .984375f) + b;
            }
        }
        public static float BounceIn(float t, float b, float c, float d)
        {
            // Mirrors BounceOut in time and value, so the bounces happen at the start; at t = 0
            // this gives c - BounceOut(d) + b = b.
            return c - BounceOut(d - t, 0, c, d) + b;
        }
        public static float BounceInOut(float t, float b, float c, float d)
        {
            // The first half plays BounceIn at double speed and half height. The second half plays
            // BounceOut from t*2 - d, raised by c/2, so the two halves meet at b + c/2.
            if (t < d / 2f) return BounceIn(t * 2, 0, c, d) * .5f + b;
            return BounceOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
        }
        public static float ElasticIn(float t, float b, float c, float d, float a, float p)
        {
            // Endpoints are returned exactly, and p defaults to 0.3 of d. An amplitude of 0, or
            // one smaller than |c|, is replaced by c with a phase shift of p/4. A larger amplitude
            // gets its shift from asin(c/a), so the curve still lands on the right value.
            if (t == 0) return b; if ((t /= d) == 1) return b + c;
            if (p == 0) p = d * .3f;
            float s = 0;
            if (a == 0 || a < (Math.Abs(c)))
            {
                a = c;
                s = p / 4.0f;
            }
            else
            {
                s = (float)(p / (2 * Math.PI) * Math.Asin(c / a));
            }
            // The swing is scaled by 2^(10(t-1)), which is 1 at the end and about 0.001 at the
            // start.
            return (float)(-(a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * (2 * Math.PI) / p)) + b);
        }
        public static float ElasticOut(float t, float b, float c, float d, float a, float p)
        {
            if (t == 0) return b; if ((t /= d) == 1) return b + c;
            if (p == 0) p = d * .3f;
            float s;
            if (a == 0 || a < (Math.Abs(c)))
            {
                a = c;
                s = p / 4.0f;
            }
            else
            {
                s = (float)(p / (2 * Math.PI) * Math.Asin(c / a));
            }
            // Here the factor 2^(-10t) shrinks the overshoot around b + c as t nears 1.
            return (float)(a * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b);
        }
        public static float ElasticInOut(float t, float b, float c, float d, float a, float p)
        {
            // Time is scaled to 0..2, so the end check compares against 2. The default period is
            // 0.45 of d, wider than the 0.3 used by the one-sided curves.
            if (t == 0) return b; if ((t /= d / 2) == 2) return b + c;
            if (p == 0) p = d * (.3f * 1.5f);
            float s;
            if (a == 0 || a < Math.Abs(c))
            {
                a = c;
                s = p / 4f;
            }
            else
            {
                s = (float)(p / (2 * Math.PI) * Math.Asin(c / a));
            }
            if (t < 1) return (float)(-.5f * (a * Math.Pow(2, 10 * (t -= 1)) * Math.Sin((t * d - s) * (2 * Math.PI) / p)) + b);
            return (float)(a * Math.Pow(2, -10 * (t -= 1)) * Math.Sin((t * d - s) * (2 * Math.PI) / p) * .5f + c + b);
        }
        public static float ExponentialOut(float t, float b, float c, float d)
        {
            // The end is special-cased because 1 - 2^-10 falls short of 1, so without it t = d
            // would return slightly less than b + c.
            return (float)((t == d) ? b + c : c * (-Math.Pow(2, -10 * t / d) + 1) + b);
        }
        public static float ExponentialIn(float t, float b, float c, float d)
        {
            // Likewise, t = 0 would otherwise give b + c·2^-10 rather than b.
            return (float)((t == 0) ? b : c * Math.Pow(2, 10 * (t / d - 1)) + b);
        }
        public static float ExponentialInOut(float t, float b, float c, float d)
        {
            if (t == 0) return b;
            if (t == d) return b + c;
            if ((t /= d / 2) < 1) return (float)(c / 2 * Math.Pow(2, 10 * (t - 1)) + b);
            return (float)(c / 2 * (-Math.Pow(2, -10 * --t) + 2) + b);
        }
        public static float QuadOut(float t, float b, float c, float d)
        {
            return -c * (t /= d) * (t - 2) + b;
        }
        public static float QuadIn(float t, float b, float c, float d)
        {
            return c * (t /= d) * t + b;
        }
        public static float QuadInOut(float t, float b, float c, float d)
        {
            // Progress is measured over half the duration: with d 1 and t 0.25, t becomes 0.5 and
            // the result is b + c/8. Past the middle, the mirrored quadratic finishes the second
            // half.
            if ((t /= d / 2) < 1) return c / 2 * t * t + b;
            return -c / 2 * ((--t) * (t - 2) - 1) + b;
        }
        public static float CubicOut(float t, float b, float c, float d)
        {
            // Shifts normalized time to -1..0, so the cube rises steeply and then flattens into b
            // + c.
            return c * ((t = t / d - 1) * t * t + 1) + b;
        }
        public static float CubicIn(float t, float b, float c, float d)
        {
            return c * (t /= d) * t * t + b;
        }
        public static float CubicInOut(float t, float b, float c, float d)
        {
            // After the midpoint, t -= 2 gives -1..0 and the result climbs from b + c/2 to b + c.
            if ((t /= d / 2) < 1) return c / 2 * t * t * t + b;
            return c / 2 * ((t -= 2) * t * t + 2) + b;
        }
    }
}
