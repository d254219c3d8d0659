/*
 * Describes a texture region, the area it is drawn into, and which axes may stretch according to
 * its MapRectangleType.
 */
using System;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class MapRectangle
    {
        public Rectangle OriginalRectangle; //Original Requested Rectangle Size
        public Rectangle SourceRectangle; // The Area of the texture being drawn
        public RectangleF DestinationRectangle; // The Area on the object being drawn
        public MapRectangleType Type;
        public bool StretchX = true;
        public bool StretchY = true;
        public Vector2 Origin = Vector2.Zero;

        public MapRectangle(int x, int y, int width, int height, MapRectangleType type)
        {

            // All three rectangles start equal to the requested area.
            OriginalRectangle = new Rectangle(x, y, width, height);
            SourceRectangle = new Rectangle(x, y, width, height);
            DestinationRectangle = new RectangleF(x, y, width, height);

            Type = type;

            // Both axes stretch by default; each branch turns off the axes its type excludes, and
            // any other type keeps both.
            if (type == MapRectangleType.StretchX)
            {
                StretchY = false;
            }
            else if (type == MapRectangleType.StretchY)
            {
                StretchX = false;
            }
            else if (type == MapRectangleType.NoStretch)
            {
                StretchY = false;
                StretchX = false;
            }
        }
    }
}
