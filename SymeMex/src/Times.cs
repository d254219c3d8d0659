/*
 * Turns a number of seconds into minutes:seconds text, dropping fractions and padding seconds to
 * two digits: 75.9 gives "1:15" and 65 gives "1:05".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public static class Times
    {
        public static string FormatTime(float seconds)
        {
            string Time = "";
            int Minutes = (int)(seconds / 60);
            int Seconds = (int)(seconds % 60);
            // Any value with no whole positive time, including negatives such as -5 or -75, shows
            // as "0:00".
            if (Minutes <= 0 && Seconds <= 0)
            {
                Time = "0:00";
            }
            else if (Seconds < 10)
            {
                Time = Minutes + ":" + "0" + Seconds;
            }
            else
            {
                Time = Minutes + ":" + Seconds;
            }


            return Time;
        }
    }
}
