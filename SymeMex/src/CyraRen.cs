/*
 * Converts colors to and from hexadecimal strings and scales a color's alpha. The hex forms put
 * alpha first, so ToHex output can be read back by ToColor.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio; 
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



using System.Globalization; 

namespace SymeMex
{
    public static class CyraRen
    {
        #region To Convert Color i own to HTML Color
        public static string ToHex(Color color, bool includeHash)
        {
            string[] argb = {
                color.A.ToString("X2"),
                color.R.ToString("X2"),
                color.G.ToString("X2"),
                color.B.ToString("X2")};
            // Each channel becomes two uppercase hex digits in A, R, G, B order, so opaque red
            // with the hash gives "#FFFF0000".
            return (includeHash ? "#" : String.Empty) + String.Join(String.Empty, argb);
        }

        public static Color ToColor(string hexString)
        {
            if (hexString.StartsWith("#"))
                hexString = hexString.Substring(1);

            uint inum = uint.Parse(hexString, NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            // Starting from white means a six-digit string keeps alpha at 255.
            Color retVal = Color.White;
            if (hexString.Length == 8)
            {
                // Each cast keeps the low eight bits after the shift, so "80FF0000" gives A 128, R
                // 255, G 0 and B 0.
                retVal.A = (byte)(inum >> 24);
                retVal.R = (byte)(inum >> 16);
                retVal.G = (byte)(inum >> 8);
                retVal.B = (byte)(inum);
            }
            else if (hexString.Length == 6)
            {
                retVal.R = (byte)(inum >> 16);
                retVal.G = (byte)(inum >> 8);
                retVal.B = (byte)(inum);
            }
            else
                throw new InvalidOperationException("Invald hex representation of an ARGB or RGB color value.");

            return retVal;
        }
        #endregion

        public static Color By(this Color color, float opacity)
        {
            Vector4 vector = color.ToVector4();
            // Only alpha changes: alpha 1.0 with opacity 0.5 gives 0.5, while red, green and blue
            // stay as they were.
            return new Color(vector.X, vector.Y, vector.Z, vector.W * opacity);
        }
    }
}
