/*
 * Places an item the same way as the width-based rule, except both offsets are fractions of the
 * box height. Horizontal spacing therefore follows the box's height and does not change when only
 * the width changes. With Scaling on, the item's scale is set to the box's Scale times Scale.
 */
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class PositionRuleH : LayoutRule
    {
        public Positioned Item;
        public LayoutBox LayoutBox { get; set; }
        public ImageOrigin OriginType;
        public float XPercent;
        public float YPercent;
        public float Scale;
        public bool Scaling = false;
        public PositionRuleH(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            Item = item;
            XPercent = xpercent;
            YPercent = ypercent;
            OriginType = origintype;
            Scale = scale;
            Scaling = scaling;
        }
        public PositionRuleH(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }
        public PositionRuleH(Positioned item, float xpercent, float ypercent, ImageOrigin origintype = ImageOrigin.Center) : this(item, xpercent, ypercent, origintype, 1.0f) { }

        public void Update()
        {
            // LayoutBox must be assigned before this runs.
            Vector2 theorigin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            // X uses Height too: in a 200-high box, XPercent 0.5 moves the item 100 pixels right
            // whatever the width.
            float Xpos = theorigin.X + (XPercent * LayoutBox.Rectangle.Height);
            float Ypos = theorigin.Y + (YPercent * LayoutBox.Rectangle.Height);
            Item.Position = new Vector2(Xpos, Ypos);
            // When Scaling is true the item must also implement Scaled, or the cast throws.
            if (Scaling)
            {
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
            }
        }
    }
}
