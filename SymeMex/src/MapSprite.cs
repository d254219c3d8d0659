/*
 * Draws one texture as a grid of tiles so it can be resized without stretching its borders,
 * nine-slice style. A Setup method cuts the texture entry's rated size into a 3x3, 3x1 or 1x3 grid
 * of MapRectangles, each marked by the axes it stretches on. UpdateScales then derives each tile's
 * source rectangle from that layout and the entry's current scale. Update sizes and places every
 * tile for the current Width, Height, Scale, origin and Rotation, and also rebuilds the hit
 * Rectangle. The Draw methods only read what Update stored, so a Setup method must run before
 * Update, and Update before any drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SymeMex
{
    public class MapSprite : SpriteManagerBase, FullComponent
    {
        public float Width { get; set; }
        public float Height { get; set; }
        /// <summary>
        /// Supplies the texture entry, sprite effects and depth used when drawing.
        /// </summary>
        public Sprite Sprite;

        public ImageOrigin OriginType = ImageOrigin.Down;
        /// <summary>
        /// Hit rectangle rebuilt by Update: the laid-out size at the anchored position, shrunk by
        /// HitMargin on each side.
        /// </summary>
        public RectangleF Rectangle = new RectangleF();
        public Margin HitMargin = new Margin(0, 0, 0, 0);
        /// <summary>
        /// Offset added to the OriginType anchor only when CustomOrigin is true, which only the
        /// customorigin constructors set.
        /// </summary>
        public Vector2 Origin = Vector2.Zero;

        /// <summary>
        /// Null until a Setup method runs. Lines and Columns give its bounds, and Update and the
        /// Draw methods loop over them.
        /// </summary>
        public MapRectangle[,] Rectangles;
        public int Lines;
        public int Columns;

        public bool CustomOrigin;

        /// <summary>
        /// CurrentScale is the entry scale the layout was last built at. Update compares it with
        /// the entry's scale to know when the tiles must be rescaled.
        /// </summary>
        float PreviousScale = 1f;
        float CurrentScale = 1f;

        /// <summary>
        /// Places the sprite at (x, y) with an explicit size, and registers it with anim when one
        /// is given. The other full constructors take the size from the texture entry instead.
        /// </summary>
        public MapSprite(TextureEntry entry,
           float x, float y, float width, float height,
           AnimationManager anim,
           ImageOrigin origintype)
        {
            OriginType = origintype;

            Position = new Vector2(x, y);
            Width = width;
            Height = height;
            Scale = 1f;
            Color = Color.White;
            if (anim != null)
            {
                anim.AddAnimation(this);
            }
            Sprite = new Sprite(entry);
        }

        /// <summary>
        /// Same as the full constructor, with a centered origin.
        /// </summary>
        public MapSprite(TextureEntry entry,
            float x, float y, float width, float height,
            AnimationManager anim) : this(entry,
            x, y, width, height,
            anim, ImageOrigin.Center)
        {

        }

        /// <summary>
        /// Size comes from the texture entry's Width and Height, and the position starts at zero.
        /// </summary>
        public MapSprite(TextureEntry entry, AnimationManager anim, ImageOrigin origintype)
        {
            OriginType = origintype;

            Sprite = new Sprite(entry);
            Position = new Vector2(0, 0);
            Width = Sprite.Entry.Width;
            Height = Sprite.Entry.Height;
            Scale = 1f;
            Color = Color.White;
            if (anim != null)
            {
                anim.AddAnimation(this);
            }
        }

        public MapSprite(TextureEntry entry, AnimationManager anim) : this(entry, anim, ImageOrigin.Center)
        {

        }

        /// <summary>
        /// Like the entry-sized constructor, but it also turns on CustomOrigin, so Update adds
        /// customorigin to the OriginType anchor.
        /// </summary>
        public MapSprite(TextureEntry entry, AnimationManager anim, Vector2 customorigin, ImageOrigin origintype)
        {
            OriginType = origintype;

            Sprite = new Sprite(entry);
            Position = new Vector2(0, 0);
            Width = Sprite.Entry.Width;
            Height = Sprite.Entry.Height;
            Scale = 1f;
            Color = Color.White;
            if (anim != null)
            {
                anim.AddAnimation(this);
            }

            CustomOrigin = true;
            this.Origin = customorigin;
        }

        public MapSprite(TextureEntry entry, AnimationManager anim, Vector2 customorigin) : this(entry, anim, customorigin, ImageOrigin.Center)
        {

        }

        /// <summary>
        /// Cuts the rated texture into nine tiles: fixed corners, edges that stretch along their
        /// length, and a center. Example with a 64x32 rated size and borders of 8: the top row is
        /// (0,0,8,8), (8,0,48,8) and (56,0,8,8), and the center is (8,8,48,16). A border wider than
        /// half the size gives the middle tiles a negative size.
        /// </summary>
        public void Setup3x3(int xborder, int yborder)
        {
            Lines = 3;
            Columns = 3;

            Rectangles = new MapRectangle[Lines, Columns];

            // RatedWidth and RatedHeight are truncated, so a fractional rated size loses its
            // fraction in the layout.
            int spritewidth = (int)Sprite.Entry.RatedWidth;
            int spriteheight = (int)Sprite.Entry.RatedHeight;

            int borderx = xborder;
            int bordery = yborder;

            Rectangles[0, 0] = new MapRectangle(0, 0, borderx, bordery, MapRectangleType.NoStretch);
            Rectangles[0, 1] = new MapRectangle(borderx, 0, spritewidth - (2 * borderx), bordery, MapRectangleType.StretchX);
            Rectangles[0, 2] = new MapRectangle(spritewidth - borderx, 0, borderx, bordery, MapRectangleType.NoStretch);
            Rectangles[1, 0] = new MapRectangle(0, bordery, borderx, spriteheight - (2 * bordery), MapRectangleType.StretchY);
            Rectangles[1, 1] = new MapRectangle(borderx, bordery, spritewidth - (2 * borderx), spriteheight - (2 * bordery), MapRectangleType.Normal);
            Rectangles[1, 2] = new MapRectangle(spritewidth - borderx, bordery, borderx, spriteheight - (2 * bordery), MapRectangleType.StretchY);
            Rectangles[2, 0] = new MapRectangle(0, spriteheight - bordery, borderx, bordery, MapRectangleType.NoStretch);
            Rectangles[2, 1] = new MapRectangle(borderx, spriteheight - bordery, spritewidth - (2 * borderx), bordery, MapRectangleType.StretchX);
            Rectangles[2, 2] = new MapRectangle(spritewidth - borderx, spriteheight - bordery, borderx, bordery, MapRectangleType.NoStretch);

            UpdateScales();
        }

        /// <summary>
        /// One column of three: the top and bottom bands stretch only in X, and the middle band
        /// takes the height left after both borders.
        /// </summary>
        public void Setup3Vertical(int topborder, int bottomborder)
        {
            Lines = 3;
            Columns = 1;

            Rectangles = new MapRectangle[Lines, Columns];

            int spritewidth = (int)Sprite.Entry.RatedWidth;
            int spriteheight = (int)Sprite.Entry.RatedHeight;

            Rectangles[0, 0] = new MapRectangle(0, 0, spritewidth, topborder, MapRectangleType.StretchX);
            Rectangles[1, 0] = new MapRectangle(0, topborder, spritewidth, spriteheight - topborder - bottomborder, MapRectangleType.Normal);
            Rectangles[2, 0] = new MapRectangle(0, spriteheight - bottomborder, spritewidth, bottomborder, MapRectangleType.StretchX);

            UpdateScales();
        }

        /// <summary>
        /// One row of three: the side bands stretch only in Y, and the middle band takes the width
        /// left after both borders.
        /// </summary>
        public void Setup3Horizontal(int leftborder, int rightborder)
        {
            Lines = 1;
            Columns = 3;

            Rectangles = new MapRectangle[Lines, Columns];

            int spritewidth = (int)Sprite.Entry.RatedWidth;
            int spriteheight = (int)Sprite.Entry.RatedHeight;

            Rectangles[0, 0] = new MapRectangle(0, 0, leftborder, spriteheight, MapRectangleType.StretchY);
            Rectangles[0, 1] = new MapRectangle(leftborder, 0, spritewidth - leftborder - rightborder, spriteheight, MapRectangleType.Normal);
            Rectangles[0, 2] = new MapRectangle(spritewidth - rightborder, 0, rightborder, spriteheight, MapRectangleType.StretchY);

            UpdateScales();
        }


        /// <summary>
        /// Divides each tile's layout rectangle by the entry's current scale and truncates each
        /// value to get its source rectangle. Example: at scale 2, a layout tile (8,0,48,8) reads
        /// source (4,0,24,4). Every Setup method calls this, and Update calls it after rescaling.
        /// </summary>
        public void UpdateScales()
        {
            // The layout now stands at the entry's scale.
            CurrentScale = Sprite.Entry.CurrentScale;
            float inverseScale = 1f / Sprite.Entry.CurrentScale;

            MapRectangle rect;
            for (int i = Rectangles.GetLowerBound(0), lastLine = Rectangles.GetUpperBound(0); i <= lastLine; ++i)
            {
                for (int j = Rectangles.GetLowerBound(1), lastColumn = Rectangles.GetUpperBound(1); j <= lastColumn; ++j)
                {
                    rect = Rectangles[i, j];
                    rect.SourceRectangle = new Rectangle((int)(rect.OriginalRectangle.X * inverseScale),
                        (int)(rect.OriginalRectangle.Y * inverseScale),
                        (int)(rect.OriginalRectangle.Width * inverseScale),
                        (int)(rect.OriginalRectangle.Height * inverseScale));
                }
            }
        }

        /// <summary>
        /// The new modifier hides the base Update, so a call through a SpriteManagerBase reference
        /// runs the base version, not this layout.
        /// </summary>
        public new void Update()
        {

            // Source rectangles depend on the entry's scale, so they are rebuilt only when that
            // scale has changed since the last Update. The layout was made at the previous scale,
            // so it is first brought to the new one.
            if (Sprite.Entry.CurrentScale != CurrentScale)
            {
                PreviousScale = CurrentScale;
                CurrentScale = Sprite.Entry.CurrentScale;
                // Example: going from scale 1 to 2 doubles each layout tile, so a 48-wide tile
                // becomes 96, and UpdateScales then maps it back to a 48-wide source.
                float ratio = CurrentScale / PreviousScale;
                foreach (MapRectangle rect in Rectangles)
                {
                    Rectangle r = rect.OriginalRectangle;
                    rect.OriginalRectangle = new Rectangle((int)(r.X * ratio), (int)(r.Y * ratio), (int)(r.Width * ratio), (int)(r.Height * ratio));
                }
                UpdateScales();
            }
            // Per row, the width of the tiles that don't stretch in X; per column, the height of
            // the tiles that don't stretch in Y. These fixed parts keep their size, and the
            // stretching tiles share whatever is left.
            float[] linetotalsizes = new float[Lines];
            for (int i = 0; i < Lines; i++)
            {
                linetotalsizes[i] = 0f;
            }
            float[] columntotalsizes = new float[Columns];
            for (int j = 0; j < Columns; j++)
            {
                columntotalsizes[j] = 0f;
            }

            for (int lin = 0; lin < Lines; lin++)
            {
                for (int col = 0; col < Columns; col++)
                {
                    MapRectangle rect = Rectangles[lin, col];
                    if (!rect.StretchX)
                    {
                        linetotalsizes[lin] += rect.OriginalRectangle.Width;
                    }
                    if (!rect.StretchY)
                    {
                        columntotalsizes[col] += rect.OriginalRectangle.Height;
                    }
                }
            }

            float destinationwidth = Scale * Width;
            float destinationheight = Scale * Height;
            float halfdestinationwidth = destinationwidth / 2;
            float halfdestinationheight = destinationheight / 2;

            // The truncated rated size is the size the layout was cut from, used here as the
            // unstretched total.
            float defaultspritewidth = (int)Sprite.Entry.RatedWidth;
            float defaultspriteheight = (int)Sprite.Entry.RatedHeight;
            int newx = (int)(Position.X - halfdestinationwidth);
            int newy = (int)Position.Y;

            float spritewidth = 0;
            float spriteheight = 0;

            // Lays the tiles out row by row from Position, left to right, before any anchor shift.
            // Each row's advance comes from its first tile's height, and spritewidth ends as the
            // width of the last row.
            for (int lin = 0; lin < Lines; lin++)
            {
                newx = (int)Position.X;
                spritewidth = 0;
                for (int col = 0; col < Columns; col++)
                {
                    MapRectangle rect = Rectangles[lin, col];
                    float width = rect.OriginalRectangle.Width;
                    float height = rect.OriginalRectangle.Height;

                    if (rect.StretchX)
                    {
                        // A stretching tile gets its share of the width not taken by fixed tiles.
                        // Example: a 3x3 grid cut from 64 wide with borders of 8, and Width 200:
                        // the top edge becomes 48*(200-16)/(64-16) = 184, so the row is 8+184+8 =
                        // 200 before Scale.
                        width = width * (Width - linetotalsizes[lin]) / (defaultspritewidth - linetotalsizes[lin]);
                    }
                    if (rect.StretchY)
                    {
                        height = height * (Height - columntotalsizes[col]) / (defaultspriteheight - columntotalsizes[col]);
                    }
                    // Scale applies after stretching, so the fixed borders also grow with Scale.
                    width *= Scale;
                    height *= Scale;
                    rect.DestinationRectangle = new RectangleF(newx, newy, width, height);
                    // The advance and the row total both use truncated widths.
                    newx += (int)width;
                    spritewidth += (int)width;
                }
                newy += (int)Rectangles[lin, 0].DestinationRectangle.Height;

                spriteheight += (int)Rectangles[lin, 0].DestinationRectangle.Height;


            }
            // The anchor is found within the laid-out size, and CustomOrigin's offset is then
            // added to it.
            Vector2 origin;

            if (CustomOrigin)
            {
                origin = (Vector2)ImageOriginsCollection.GetOrigin(spritewidth, spriteheight, OriginType) + Origin;
            }
            else
            {
                origin = (Vector2)ImageOriginsCollection.GetOrigin(spritewidth, spriteheight, OriginType);
            }

            // The hit rectangle ignores Rotation, so it stays axis-aligned even when the tiles are
            // rotated.
            Rectangle = new RectangleF(Position.X - origin.X + HitMargin.Left,
                Position.Y - origin.Y + HitMargin.Top,
                spritewidth - HitMargin.Left - HitMargin.Right,
                spriteheight - HitMargin.Top - HitMargin.Bottom);

            // Reuses the two size variables to hold the anchor offset in whole units for the shift
            // below.
            spritewidth = (int)origin.X;
            spriteheight = (int)origin.Y;

            Matrix transform;

            // Rotates about the Z axis at zero and then moves by Position. Given a tile corner
            // relative to Position, this turns the corner about Position.
            transform = Matrix.CreateRotationZ(Rotation) * Matrix.CreateTranslation(new Vector3(Position, 0.0f));

            for (int ilin = Rectangles.GetLowerBound(0), lastLine = Rectangles.GetUpperBound(0); ilin <= lastLine; ++ilin)
            {
                for (int jcol = Rectangles.GetLowerBound(1), lastColumn = Rectangles.GetUpperBound(1); jcol <= lastColumn; ++jcol)
                {
                    MapRectangle rect = Rectangles[ilin, jcol];

                    RectangleF dest = rect.DestinationRectangle;
                    // With a rotation either way, each tile's corner is rotated about Position. A
                    // zero Rotation only shifts the tile by the anchor.
                    if (Rotation != 0)
                    {
                        Vector2 rotatedpoint = Vector2.Transform(new Vector2(dest.X - Position.X - spritewidth,
                            dest.Y - Position.Y - spriteheight), transform);
                        rect.DestinationRectangle = new RectangleF(rotatedpoint.X, rotatedpoint.Y, dest.Width, dest.Height);
                    }
                    else
                    {
                        rect.DestinationRectangle = new RectangleF(dest.X - spritewidth,
                            dest.Y - spriteheight, dest.Width, dest.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Draws each tile from its stored source and destination rectangles, so it shows Update's
        /// last layout. All tiles share Color, Rotation, effects and depth, and each one rotates
        /// about its own Origin.
        /// </summary>
        public new void Draw(SpriteBatch spriteBatch)
        {
            for (int col = 0; col < Columns; col++)
            {
                for (int lin = 0; lin < Lines; lin++)
                {
                    MapRectangle rect = Rectangles[lin, col];

                    spriteBatch.Draw(Sprite.Entry.Texture,
                    rect.DestinationRectangle.Rectangle,
                    rect.SourceRectangle,
                    Color,
                    Rotation,
                    rect.Origin,
                   Sprite.currenteffects,
                    Sprite.Depth);
                }
            }
        }

        /// <summary>
        /// Same as Draw, but tints with the given color instead of Color.
        /// </summary>
        public void DrawColored(SpriteBatch spriteBatch, Color color)
        {
            for (int col = 0; col < Columns; col++)
            {
                for (int lin = 0; lin < Lines; lin++)
                {
                    MapRectangle rect = Rectangles[lin, col];

                    spriteBatch.Draw(Sprite.Entry.Texture,
                    rect.DestinationRectangle.Rectangle,
                    rect.SourceRectangle,
                    color,
                    Rotation,
                    rect.Origin,
                   Sprite.currenteffects,
                    Sprite.Depth);
                }
            }
        }

        /// <summary>
        /// Fades Color by opacity through CyraRen.By, and rotates each tile about its top-left
        /// corner rather than about rect.Origin.
        /// </summary>
        public void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {

            for (int col = 0; col < Columns; col++)
            {
                for (int lin = 0; lin < Lines; lin++)
                {
                    MapRectangle rect = Rectangles[lin, col];

                    spriteBatch.Draw(Sprite.Entry.Texture,
                    rect.DestinationRectangle.Rectangle,
                    rect.SourceRectangle,
                    CyraRen.By(Color, opacity),
                    Rotation,
                    Vector2.Zero,
                   Sprite.currenteffects,
                    Sprite.Depth);
                }
            }
        }


    }
}
