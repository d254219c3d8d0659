/*
 * Places one item at a point inside a layout box: the box origin chosen by OriginType plus
 * XPercent of the box width and YPercent of its height, both given as fractions. With Scaling on,
 * it also sets the item's scale to the box's Scale times Scale. For example, an origin at (100,
 * 50) in a 400 by 200 box with fractions 0.25 and 0.5 puts the item at (200, 150).
 */
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class PositionRule : LayoutRule
    {
        public Positioned Item;
        public LayoutBox LayoutBox { get; set; }
        public ImageOrigin OriginType;
        public float XPercent;
        public float YPercent;
        public float Scale;
        public bool Scaling = false;
        public PositionRule(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            Item = item;
            XPercent = xpercent;
            YPercent = ypercent;
            OriginType = origintype;
            Scale = scale;
            Scaling = scaling;
        }
        public PositionRule(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }
        public PositionRule(Positioned item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1.0f) { }

        public void Update()
        {
            // LayoutBox must be assigned before this runs.
            Vector2 theorigin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float Xpos = theorigin.X + (XPercent * LayoutBox.Rectangle.Width);
            float Ypos = theorigin.Y + (YPercent * LayoutBox.Rectangle.Height);
            Item.Position = new Vector2(Xpos, Ypos);
            // When Scaling is true the item must also implement Scaled, or the cast throws;
            // otherwise Scale is ignored.
            if (Scaling)
            {
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
            }
        }
    }
}
