/*
 * Implements layout rules that place an item relative to an anchor point of their box's rectangle,
 * and two classes that only describe layouts. Each rule's Update asks
 * ImageOriginsCollection.GetOrigin for the anchor named by OriginType. It then adds either a fixed
 * pixel offset (X, Y) or fractions of the box's size (XPercent, YPercent), and writes the sum to
 * the item's Position. In the rules that have a Scaling flag, a true flag sets the item's scale to
 * the box's Scale times the rule's own Scale; the text rules then call UpdateOrigin. No
 * constructor sets LayoutBox, and every Update reads it, so it must be assigned before the first
 * Update.
 */
namespace SymeMex
{
    /// <summary>
    /// Moves any Positioned item to a fixed pixel offset from the anchor; X and Y are not
    /// multiplied by the box's size or Scale, so the offset stays the same when the box grows.
    /// </summary>
    public class PositionAbsoluteRule : LayoutRule
    {
        #region Fields

        public Positioned Item;
        public ImageOrigin OriginType;
        public int X, Y;
        public float Scale;
        /// <summary>
        /// When true, Update casts Item to Scaled, so the item must implement Scaled or the cast
        /// throws InvalidCastException; when false the item's scale is left untouched.
        /// </summary>
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface

        public PositionAbsoluteRule(Positioned item, int x, int y, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.X = x;
            this.Y = y;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        /// <summary>
        /// The shorter overloads fill in Scaling = false and then Scale = 1, so by default the rule
        /// only moves the item.
        /// </summary>
        public PositionAbsoluteRule(Positioned item, int x, int y, ImageOrigin origintype, float scale) : this(item, x, y, origintype, scale, false) { }

        public PositionAbsoluteRule(Positioned item, int x, int y, ImageOrigin origintype) : this(item, x, y, origintype, 1f) { }

        #endregion

        #region Methods

        /// <summary>
        /// Example: if GetOrigin returns (200, 100) and X = 10, Y = -5, Position becomes (210, 95);
        /// with Scaling on, a box Scale of 0.5 and a rule Scale of 2 set the item's scale to 1.
        /// </summary>
        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + X;
            float PosY = origin.Y + Y;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
        }
        #endregion
    }

    /// <summary>
    /// Moves a Text or a Button to fractions of the box's width and height from the anchor, so the
    /// offset grows and shrinks with the box.
    /// </summary>
    public class TextPositionRule : LayoutRule
    {
        #region Fields

        /// <summary>
        /// Item is the object that is moved and scaled, and Text is the object UpdateOrigin is
        /// called on: the same object for a Text item, or the Button's Content for a Button item.
        /// </summary>
        public Positioned Item;
        public Text Text;
        public ImageOrigin OriginType;
        public float XPercent, YPercent;
        public float Scale;
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface
        public TextPositionRule(Text item, float xpercent, float ypercent,ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.Text = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRule(Text item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        public TextPositionRule(Text item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        /// <summary>
        /// Content is read once here, so if a Button's Content is replaced later, this rule still
        /// refreshes the Text it captured at construction.
        /// </summary>
        public TextPositionRule(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.Text = item.Content;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRule(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        /// <summary>
        /// Among this class's overloads, only this one gives the anchor a default, which is Center.
        /// </summary>
        public TextPositionRule(Button item, float xpercent, float ypercent, ImageOrigin origintype = ImageOrigin.Center) : this(item, xpercent, ypercent, origintype, 1f) { }

        #endregion

        #region Methods

        /// <summary>
        /// Example: for a 200 by 100 box, XPercent 0.25 and YPercent -0.1 add (50, -10) to the
        /// anchor point returned by GetOrigin.
        /// </summary>
        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Width;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
            // The origin refresh comes after placement and scaling; for a Button item it targets
            // the Content, not the Button that was moved.
            Text.UpdateOrigin();
        }
        #endregion
    }
    /// <summary>
    /// Works like TextPositionRule, except that XPercent is also taken as a fraction of the box's
    /// height, so both offsets keep their ratio to the height when only the width changes.
    /// </summary>
    public class TextPositionRuleH : LayoutRule
    {
        #region Fields

        public Positioned Item;
        public Text Text;
        public ImageOrigin OriginType;
        public float XPercent, YPercent;
        public float Scale;
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface
        public TextPositionRuleH(Text item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.Text = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleH(Text item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        /// <summary>
        /// Here the Text overload defaults the anchor to Center and the Button overload does not,
        /// which is the reverse of TextPositionRule.
        /// </summary>
        public TextPositionRuleH(Text item, float xpercent, float ypercent, ImageOrigin origintype = ImageOrigin.Center) : this(item, xpercent, ypercent, origintype, 1f) { }

        public TextPositionRuleH(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.Text = item.Content;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleH(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        public TextPositionRuleH(Button item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        #endregion

        #region Methods

        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            // Example: in a 400 by 100 box, XPercent 0.5 adds 50 here, where TextPositionRule
            // would add 200.
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Height;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
            Text.UpdateOrigin();
        }
        #endregion
    }
    /// <summary>
    /// Places a Text only, at a pixel offset from the anchor; because Item is typed as Text,
    /// scaling sets Item.Scale directly with no cast, and UpdateOrigin is called on the item
    /// itself.
    /// </summary>
    public class TextPositionAbsoluteRule : LayoutRule
    {
        #region Fields

        public Text Item;
        public ImageOrigin OriginType;
        public int X, Y;
        public float Scale;
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface
        public TextPositionAbsoluteRule(Text item, int x, int y, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.X = x;
            this.Y = y;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionAbsoluteRule(Text item, int x, int y, ImageOrigin origintype, float scale) : this(item, x, y, origintype, scale, false) { }

        public TextPositionAbsoluteRule(Text item, int x, int y, ImageOrigin origintype) : this(item, x, y, origintype, 1f) { }

        #endregion

        #region Methods

        /// <summary>
        /// The order is position, then the optional scale, then UpdateOrigin, as in the other text
        /// rules.
        /// </summary>
        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + X;
            float PosY = origin.Y + Y;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                Item.Scale = LayoutBox.Scale * Scale;
            Item.UpdateOrigin();
        }
        #endregion
    }
    /// <summary>
    /// Does fractional placement only: Update never changes the scale and calls no UpdateOrigin, so
    /// Item needs nothing beyond Positioned.
    /// </summary>
    public class SimplePositionRule : LayoutRule
    {
        #region Fields

        public Positioned Item;
        public ImageOrigin OriginType;
        public float XPercent, YPercent;
        public float Scale;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface
        public SimplePositionRule(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale)
        {
            this.Item = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
        }

        public SimplePositionRule(Positioned item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        #endregion

        #region Methods

        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Width;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
        }
        #endregion
    }

    /// <summary>
    /// Gives a LineGrid both a size and a position as fractions of the box, so the grid stretches
    /// with the box instead of keeping a fixed size.
    /// </summary>
    public class LineGridRule<T> : LayoutRule where T : Listed
    {
        #region Fields

        public LineGrid<T> Item;
        public ImageOrigin OriginType;
        public float XPercent, YPercent,WPercent,HPercent;
        public float Scale;

        #endregion

        #region Properties

        public LayoutBox LayoutBox { get; set; }

        #endregion

        #region Interface
        public LineGridRule(LineGrid<T> item, float xpercent, float ypercent, float wpercent, float hpercent, ImageOrigin origintype, float scale)
        {
            this.Item = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.WPercent = wpercent;
            this.HPercent = hpercent;
            this.OriginType = origintype;
            this.Scale = scale;
        }

        public LineGridRule(LineGrid<T> item, float xpercent, float ypercent, float wpercent, float hpercent, ImageOrigin origintype) : this(item, xpercent, ypercent,wpercent,hpercent, origintype, 1f) { }

        #endregion

        #region Methods

        public void Update()
        {
            // The int casts truncate toward zero: WPercent 0.5 of a 201-wide box gives a width of
            // 100, not 101.
            Item.Size = new Microsoft.Xna.Framework.Point((int)(WPercent * LayoutBox.Rectangle.Width), (int)(HPercent * LayoutBox.Rectangle.Height));
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Width;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
        }
        #endregion
    }
    /// <summary>
    /// Does fractional placement like TextPositionRule, but reads a LayoutBoxListed and calls no
    /// UpdateOrigin.
    /// </summary>
    public class PositionRuleListed : LayoutRuleListed
    {
        #region Fields

        public Positioned Item;
        public ImageOrigin OriginType;
        public float XPercent, YPercent;
        public float Scale;
        /// <summary>
        /// When true, Item must implement Scaled, because Update casts it to that interface.
        /// </summary>
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBoxListed LayoutBox { get; set; }

        #endregion

        #region Interface

        public PositionRuleListed(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public PositionRuleListed(Positioned item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        public PositionRuleListed(Positioned item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        #endregion

        #region Methods

        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Width;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
        }
        #endregion
    }
    /// <summary>
    /// Works like TextPositionRule, but against a LayoutBoxListed; Item is what moves, and text
    /// holds the Text whose origin is refreshed, taken from a Button's Content at construction.
    /// </summary>
    public class TextPositionRuleListed : LayoutRuleListed
    {
        #region Fields

        public Positioned Item;
        public Text text;
        public ImageOrigin OriginType;
        public float XPercent, YPercent;
        public float Scale;
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBoxListed LayoutBox { get; set; }

        #endregion

        #region Interface
        public TextPositionRuleListed(Text item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.text = item;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleListed(Text item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        public TextPositionRuleListed(Text item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        public TextPositionRuleListed(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.text = item.Content;
            this.XPercent = xpercent;
            this.YPercent = ypercent;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleListed(Button item, float xpercent, float ypercent, ImageOrigin origintype, float scale) : this(item, xpercent, ypercent, origintype, scale, false) { }

        public TextPositionRuleListed(Button item, float xpercent, float ypercent, ImageOrigin origintype) : this(item, xpercent, ypercent, origintype, 1f) { }

        #endregion

        #region Methods

        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + XPercent * LayoutBox.Rectangle.Width;
            float PosY = origin.Y + YPercent * LayoutBox.Rectangle.Height;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
           text.UpdateOrigin();
        }
        #endregion
    }
    /// <summary>
    /// Places an item at a pixel offset against a LayoutBoxListed and accepts a Text or a Button,
    /// refreshing the Button's Content origin; X and Y ignore the box's size and scale.
    /// </summary>
    public class TextPositionRuleAbsoluteListed : LayoutRuleListed
    {
        #region Fields

        public Positioned Item;
        public Text text;
        public ImageOrigin OriginType;
        public int X, Y;
        public float Scale;
        public bool Scaling;

        #endregion

        #region Properties

        public LayoutBoxListed LayoutBox { get; set; }

        #endregion

        #region Interface
        public TextPositionRuleAbsoluteListed(Text item, int x, int y, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.text = item;
            this.X = x;
            this.Y = y;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleAbsoluteListed(Text item, int x, int y, ImageOrigin origintype, float scale) : this(item, x, y, origintype, scale, false) { }

        public TextPositionRuleAbsoluteListed(Text item, int x, int y, ImageOrigin origintype) : this(item, x, y, origintype, 1f) { }

        public TextPositionRuleAbsoluteListed(Button item, int x, int y, ImageOrigin origintype, float scale, bool scaling)
        {
            this.Item = item;
            this.text = item.Content;
            this.X = x;
            this.Y = y;
            this.OriginType = origintype;
            this.Scale = scale;
            this.Scaling = scaling;
        }

        public TextPositionRuleAbsoluteListed(Button item, int x, int y, ImageOrigin origintype, float scale) : this(item, x, y, origintype, scale, false) { }

        public TextPositionRuleAbsoluteListed(Button item, int x, int y, ImageOrigin origintype) : this(item, x, y, origintype, 1f) { }

        #endregion

        #region Methods

        /// <summary>
        /// Example: an anchor of (30, 40) with X = -30 and Y = 0 puts the item at (0, 40).
        /// </summary>
        public void Update()
        {
            Microsoft.Xna.Framework.Vector2 origin = ImageOriginsCollection.GetOrigin(LayoutBox.Rectangle, OriginType);
            float PosX = origin.X + X;
            float PosY = origin.Y + Y;
            Item.Position = new Microsoft.Xna.Framework.Vector2(PosX, PosY);
            if (Scaling)
                ((Scaled)Item).Scale = LayoutBox.Scale * Scale;
            text.UpdateOrigin();
        }
        #endregion
    }

    /// <summary>
    /// Holds a float position, an integer size and an integer pair named Distance; nothing here
    /// computes a layout.
    /// </summary>
    public class LineGridLayout
    {
        #region Properties
        public Microsoft.Xna.Framework.Vector2 Position;
        public Microsoft.Xna.Framework.Point Size = new Microsoft.Xna.Framework.Point();
        public Microsoft.Xna.Framework.Point Distance = new Microsoft.Xna.Framework.Point();

        #endregion
        #region Interface
        public LineGridLayout(float x, float y, int width, int height, int distancex, int distancey)
        {
            this.Position = new Microsoft.Xna.Framework.Vector2(x, y);
            this.Size = new Microsoft.Xna.Framework.Point(width, height);
            this.Distance = new Microsoft.Xna.Framework.Point(distancex, distancey);
        }
        /// <summary>
        /// Omitted distances default to 0: the five-argument form sets only the X distance, and the
        /// four-argument form sets neither.
        /// </summary>
        public LineGridLayout(float x, float y, int width, int height, int distancex) : this(x, y, width, height, distancex,0) { }
        public LineGridLayout(float x, float y, int width, int height) : this(x, y, width, height,0) { }
        #endregion
    }
    /// <summary>
    /// Adds a border pair, padding and a hit margin to the grid description; Border, Padding and
    /// HitMargin start at zero unless a constructor sets them.
    /// </summary>
    public class MenuLayout
    {
        #region Properties
        public Microsoft.Xna.Framework.Vector2 Position;
        public Microsoft.Xna.Framework.Point Size = new Microsoft.Xna.Framework.Point();
        public Microsoft.Xna.Framework.Point Distance = new Microsoft.Xna.Framework.Point();
        public Microsoft.Xna.Framework.Point Border = new Microsoft.Xna.Framework.Point(0, 0);
        public MarginF Padding = new MarginF(0, 0, 0, 0);
        public Margin HitMargin = new Margin(0, 0, 0, 0);

        #endregion
        #region Interface

        /// <summary>
        /// This group of constructors leaves Padding and HitMargin at their zero defaults; only the
        /// overloads that take them set them.
        /// </summary>
        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder, int distancex, int distancey)
        {
            this.Position = new Microsoft.Xna.Framework.Vector2(x, y);
            this.Size = new Microsoft.Xna.Framework.Point(width, height);
            this.Distance = new Microsoft.Xna.Framework.Point(distancex, distancey);
            this.Border = new Microsoft.Xna.Framework.Point(xborder, yborder);
        }
        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder, int distancex) : this(x, y, width, height,xborder,yborder, distancex, 0) { }
        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder) : this(x, y, width, height, xborder, yborder, 0) { }


        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder, MarginF padding, Margin hitmargin, int distancex, int distancey)
        {
            this.Position = new Microsoft.Xna.Framework.Vector2(x, y);
            this.Size = new Microsoft.Xna.Framework.Point(width, height);
            this.Distance = new Microsoft.Xna.Framework.Point(distancex, distancey);
            this.Padding = padding;
            this.HitMargin = hitmargin;
            this.Border = new Microsoft.Xna.Framework.Point(xborder, yborder);
        }
        /// <summary>
        /// As with the first group, the shorter overloads set the missing distances to 0.
        /// </summary>
        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder, MarginF padding, Margin hitmargin, int distancex) : this(x, y, width, height, xborder,yborder,padding,hitmargin, distancex, 0) { }
        public MenuLayout(float x, float y, int width, int height, int xborder, int yborder, MarginF padding, Margin hitmargin) : this(x, y, width, height, xborder,yborder, padding, hitmargin, 0) { }

        #endregion
    }
}
