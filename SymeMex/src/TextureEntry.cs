/*
 * Turns texture descriptions into loaded, sliced sprite sheets. A TextureEntry is built with one
 * or more TextureDefinition records and a default animation, and nothing touches the GPU until
 * Load(index, content) fetches the named asset through the ContentManager. Load then either treats
 * the image as a single rectangle or cuts it into a grid of pose rectangles, resizes the shared
 * ImageOriginsCollection to one pose, and measures per-pose transparent padding if AutoPadding was
 * already set. ImageOriginsCollection gives anchor points either computed on demand by static
 * lookups or cached per size, and SpriteAnimations builds the counting frame sequences that the
 * entry's animations use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SymeMex
{
    /// <summary>
    /// Describes one texture that can be loaded into an entry, along with its pose grid. PoseCount
    /// 0 means the image is used whole.
    /// </summary>
    public class TextureDefinition
    {
        /// <summary>
        /// Used as the asset name passed to ContentManager.Load by TextureEntry.Load.
        /// </summary>
        public string Name;
        public int PoseWidth;
        public int PoseHeight;
        /// <summary>
        /// Load reads this to choose between the whole-image branch (0) and the pose-grid branch
        /// (any other value).
        /// </summary>
        public int PoseCount;
        /// <summary>
        /// Copied into TextureEntry.CurrentPose only when a posed definition is loaded; the shorter
        /// constructor stores -1.
        /// </summary>
        public int CurrentPose;
        /// <summary>
        /// Both constructors set this to 1; Load copies it into CurrentScale, which scales
        /// RatedWidth and RatedHeight.
        /// </summary>
        public float Scale;

        public TextureDefinition(string name, int posewidth, int poseheight, int posescount, int currentpose)
        {
            Name = name;
            PoseWidth = posewidth;
            PoseHeight = poseheight;
            PoseCount = posescount;
            CurrentPose = currentpose;
            Scale = 1f;
        }

        /// <summary>
        /// Leaves CurrentPose at -1.
        /// </summary>
        public TextureDefinition(string name, int posewidth, int poseheight, int posescount) : this(name, posewidth, poseheight, posescount, -1)
        {

        }


    }

    /// <summary>
    /// Works in two ways: the static GetOrigin overloads compute one anchor fresh on each call,
    /// while an instance caches every anchor for one size and updates the same Position objects
    /// when resized.
    /// </summary>
    public class ImageOriginsCollection
    {
        /// <summary>
        /// Floats, so the int SetCustomOrigin overload divides in floating point.
        /// </summary>
        public float Width;
        public float Height;

        /// <summary>
        /// Anchor point inside a box of the given size. Integer division rounds halves down, so a
        /// width of 5 centres at 2. Custom falls back to the centre here. Values outside the enum
        /// give null.
        /// </summary>
        public static Position GetOrigin(int width, int height, ImageOrigin origin)
        {

            // Each anchor is checked in turn; the first match returns, so the order has no effect
            // on the result.
            if (origin == ImageOrigin.Center)
            {
                return new Position(width / 2, height / 2);
            }
            else if (origin == ImageOrigin.Left)
            {
                return new Position(0, height / 2);
            }
            else if (origin == ImageOrigin.LeftUp)
            {
                return new Position(0, 0);
            }
            else if (origin == ImageOrigin.Up)
            {
                return new Position(width / 2, 0);
            }
            else if (origin == ImageOrigin.RightUp)
            {
                // The right edge sits at width itself, one past the last pixel column. Example:
                // width 32 gives x = 32, not 31.
                return new Position(width, 0);
            }
            else if (origin == ImageOrigin.Right)
            {
                return new Position(width, height / 2);
            }
            else if (origin == ImageOrigin.RightDown)
            {
                return new Position(width, height);
            }
            else if (origin == ImageOrigin.Down)
            {
                return new Position(width / 2, height);
            }
            else if (origin == ImageOrigin.LeftDown)
            {
                return new Position(0, height);
            }
            else if (origin == ImageOrigin.Custom)
            {
                return new Position(width / 2, height / 2);
            }
            // Callers that dereference the result without checking will throw on this path.
            return null;
        }

        /// <summary>
        /// Float version of the anchor lookup. Halves are exact here, so a width of 5 centres at
        /// 2.5.
        /// </summary>
        public static Position GetOrigin(float width, float height, ImageOrigin origin)
        {

            if (origin == ImageOrigin.Center)
            {
                return new Position(width / 2, height / 2);
            }
            else if (origin == ImageOrigin.Left)
            {
                return new Position(0, height / 2);
            }
            else if (origin == ImageOrigin.LeftUp)
            {
                return new Position(0, 0);
            }
            else if (origin == ImageOrigin.Up)
            {
                return new Position(width / 2, 0);
            }
            else if (origin == ImageOrigin.RightUp)
            {
                return new Position(width, 0);
            }
            else if (origin == ImageOrigin.Right)
            {
                return new Position(width, height / 2);
            }
            else if (origin == ImageOrigin.RightDown)
            {
                return new Position(width, height);
            }
            else if (origin == ImageOrigin.Down)
            {
                return new Position(width / 2, height);
            }
            else if (origin == ImageOrigin.LeftDown)
            {
                return new Position(0, height);
            }
            else if (origin == ImageOrigin.Custom)
            {
                return new Position(width / 2, height / 2);
            }

            return null;
        }

        /// <summary>
        /// Anchor in the rectangle's own coordinates, so it includes the rectangle's X and Y
        /// offset, unlike the size-only overloads.
        /// </summary>
        public static Position GetOrigin(Rectangle rectangle, ImageOrigin origin)
        {

            if (origin == ImageOrigin.Center)
            {
                // XNA's Rectangle.Center is an integer point at X + Width / 2. Example: X 10 and
                // Width 5 give x = 12.
                return new Position(rectangle.Center.X, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.Left)
            {
                return new Position(rectangle.Left, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.LeftUp)
            {
                return new Position(rectangle.Left, rectangle.Top);
            }
            else if (origin == ImageOrigin.Up)
            {
                return new Position(rectangle.Center.X, rectangle.Top);
            }
            else if (origin == ImageOrigin.RightUp)
            {
                // Rectangle.Right is X + Width, so this also lies one past the last column.
                return new Position(rectangle.Right, rectangle.Top);
            }
            else if (origin == ImageOrigin.Right)
            {
                return new Position(rectangle.Right, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.RightDown)
            {
                return new Position(rectangle.Right, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.Down)
            {
                return new Position(rectangle.Center.X, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.LeftDown)
            {
                return new Position(rectangle.Left, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.Custom)
            {
                return new Position(rectangle.Center.X, rectangle.Center.Y);
            }
            return null;
        }

        public static Position GetOrigin(RectangleF rectangle, ImageOrigin origin)
        {

            if (origin == ImageOrigin.Center)
            {
                // RectangleF.Center is a float Vector2, so with X 10 and Width 5 the result is
                // 12.5.
                return new Position(rectangle.Center.X, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.Left)
            {
                return new Position(rectangle.Left, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.LeftUp)
            {
                return new Position(rectangle.Left, rectangle.Top);
            }
            else if (origin == ImageOrigin.Up)
            {
                return new Position(rectangle.Center.X, rectangle.Top);
            }
            else if (origin == ImageOrigin.RightUp)
            {
                return new Position(rectangle.Right, rectangle.Top);
            }
            else if (origin == ImageOrigin.Right)
            {
                return new Position(rectangle.Right, rectangle.Center.Y);
            }
            else if (origin == ImageOrigin.RightDown)
            {
                return new Position(rectangle.Right, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.Down)
            {
                return new Position(rectangle.Center.X, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.LeftDown)
            {
                return new Position(rectangle.Left, rectangle.Bottom);
            }
            else if (origin == ImageOrigin.Custom)
            {
                return new Position(rectangle.Center.X, rectangle.Center.Y);
            }
            return null;
        }



        /// <summary>
        /// Each of these placeholders is replaced by the constructor; after that, Set only mutates
        /// them, so a reference taken from Get keeps tracking later resizes.
        /// </summary>
        public Position Center = new Position();

        public Position Left = new Position();
        public Position LeftUp = new Position();
        public Position Up = new Position();
        public Position RightUp = new Position();
        public Position Right = new Position();
        public Position RightDown = new Position();
        public Position Down = new Position();
        public Position LeftDown = new Position();

        public Position Custom = new Position();
        /// <summary>
        /// Fractions of Width and Height that place Custom; 0.5 is the centre. Set re-applies them,
        /// so Custom scales with the size.
        /// </summary>
        public float CustomX = 0.5f;
        public float CustomY = 0.5f;

        /// <summary>
        /// Precomputes every anchor for this size. Custom starts at the centre until
        /// SetCustomOrigin is called.
        /// </summary>
        public ImageOriginsCollection(int width, int height)
        {
            Width = width;
            Height = height;
            Center = new Position(width / 2, height / 2);
            Left = new Position(0, height / 2);
            LeftUp = new Position(0, 0);
            Up = new Position(width / 2, 0);
            RightUp = new Position(width, 0);
            Right = new Position(width, height / 2);
            RightDown = new Position(width, height);
            Down = new Position(width / 2, height);
            LeftDown = new Position(0, height);
            // Integer centre, like Center, while CustomX and CustomY stay 0.5. A later Set puts
            // Custom at the exact float centre instead: width 5 gives 2 here but 2.5 after Set.
            Custom = new Position(width / 2, height / 2);
        }

        /// <summary>
        /// Example: originx 8 on a 32-wide image is stored as CustomX 0.25.
        /// </summary>
        public ImageOriginsCollection(int width, int height, int originx, int originy) : this(width, height)
        {
            // Converts pixels to fractions of the size. With a zero width or height this divides
            // by zero.
            SetCustomOrigin(originx / Width, originy / Height);
        }

        /// <summary>
        /// Takes fractions directly, so no division is involved.
        /// </summary>
        public ImageOriginsCollection(int width, int height, float originxpercent, float originypercent) : this(width, height)
        {
            SetCustomOrigin(originxpercent, originypercent);
        }
        /// <summary>
        /// Updates the existing Position objects instead of creating new ones. The named anchors
        /// still use integer halves, while Custom uses float multiplication.
        /// </summary>
        public void Set(int width, int height)
        {
            Width = width;
            Height = height;
            Center.Set(width / 2, height / 2);
            Left.Set(0, (height / 2));
            LeftUp.Set(0, 0);
            Up.Set((width / 2), 0);
            RightUp.Set((width), 0);
            Right.Set((width), (height / 2));
            RightDown.Set((width), (height));
            Down.Set((width / 2), (height));
            LeftDown.Set(0, (height));
            // Custom stays proportional. Example: CustomX 0.25 on a 40-wide image gives x = 10.
            Custom.Set((CustomX * width), (CustomY * height));
        }

        /// <summary>
        /// Example: originx 8 with Width 32 gives 0.25, which is kept as a fraction.
        /// </summary>
        public void SetCustomOrigin(int originx, int originy)
        {
            // Width and Height are floats, so this is float division and fractions are kept. A
            // zero size gives an infinite or NaN result.
            SetCustomOrigin(originx / Width, originy / Height);
        }

        /// <summary>
        /// Custom is placed against the current size. While Width and Height are still 0, it lands
        /// at (0,0) until Set supplies a real size, which re-applies the stored fractions.
        /// </summary>
        public void SetCustomOrigin(float originxpercent, float originypercent)
        {
            CustomX = originxpercent;
            CustomY = originypercent;
            Custom.Set((CustomX * Width), (CustomY * Height));
        }
        /// <summary>
        /// Returns the stored Position itself, so a caller that mutates it changes the cached
        /// anchor. Undefined enum values give null.
        /// </summary>
        public Position Get(ImageOrigin origin)
        {

            if (origin == ImageOrigin.Center)
            {
                return Center;
            }
            else if (origin == ImageOrigin.Left)
            {
                return Left;
            }
            else if (origin == ImageOrigin.LeftUp)
            {
                return LeftUp;
            }
            else if (origin == ImageOrigin.Up)
            {
                return Up;
            }
            else if (origin == ImageOrigin.RightUp)
            {
                return RightUp;
            }
            else if (origin == ImageOrigin.Right)
            {
                return Right;
            }
            else if (origin == ImageOrigin.RightDown)
            {
                return RightDown;
            }
            else if (origin == ImageOrigin.Down)
            {
                return Down;
            }
            else if (origin == ImageOrigin.LeftDown)
            {
                return LeftDown;
            }
            else if (origin == ImageOrigin.Custom)
            {
                return Custom;
            }
            return null;
        }


    }



    /// <summary>
    /// One loadable texture with its pose grid, its animations, the anchors of one pose, and
    /// optional per-pose transparent padding.
    /// </summary>
    public class TextureEntry
    {
        /// <summary>
        /// The constructors always add one default animation, so index 0 exists from construction.
        /// </summary>
        public List<SpriteAnimation> Animations = new List<SpriteAnimation>();
        /// <summary>
        /// The size of the whole texture, not of one pose; set by Load or the Texture2D
        /// constructor.
        /// </summary>
        public int Width;
        public int Height;
        public bool Loaded;
        public Texture2D Texture;
        /// <summary>
        /// Built at size 0 and only sized by Load or by the Texture2D constructor.
        /// </summary>
        public ImageOriginsCollection Origins = new ImageOriginsCollection(0, 0);
        public int PoseWidth;
        public int PoseHeight;
        public int PoseCount;
        public int CurrentPose;
        public List<TextureDefinition> Textures = new List<TextureDefinition>();
        /// <summary>
        /// Remains -1 until Load picks a definition.
        /// </summary>
        public int CurrentIndex = -1;
        public float CurrentScale = 1f;
        /// <summary>
        /// Example: a 64-wide texture with CurrentScale 0.5 gives 32. It uses the full sheet width,
        /// not PoseWidth.
        /// </summary>
        public float RatedWidth { get { return Width * CurrentScale; } }
        public float RatedHeight { get { return Height * CurrentScale; } }

        /// <summary>
        /// True only after a definition with poses has been loaded.
        /// </summary>
        public bool Posed;
        /// <summary>
        /// One rectangle per pose, laid out by Load; the whole-image branch keeps a single
        /// full-size rectangle in slot 0.
        /// </summary>
        public Rect[] PosesRectangles;

        /// <summary>
        /// Load reads this flag at its end, so it must be set before Load for padding to be
        /// generated.
        /// </summary>
        public bool AutoPadding;
        /// <summary>
        /// Indexed in parallel with PosesRectangles; null until GeneratePadding runs.
        /// </summary>
        public Margin[] Paddings;

        /// <summary>
        /// Each constructor registers one texture definition and a default animation that counts
        /// through all poses. Nothing is loaded until Load is called.
        /// </summary>
        public TextureEntry(string name, int posewidth, int poseheight, int posescount, int currentpose)
        {
            Textures.Add(new TextureDefinition(name, posewidth, poseheight, posescount, currentpose));
            // The default animation counts 0 through posescount-1 over 1 second; with posescount 0
            // its frame array is empty.
            Animations.Add(SpriteAnimations.CountAnimation(posescount));
        }

        public TextureEntry(string name, int posewidth, int poseheight, int posescount) : this(name, posewidth, poseheight, posescount, -1)
        {

        }

        public TextureEntry(string name, int posewidth, int poseheight, int posescount, AnimationType type, int currentpose)
        {
            Textures.Add(new TextureDefinition(name, posewidth, poseheight, posescount, currentpose));
            // Fixed 1-second duration; ForwardsBackwards doubles it inside CountAnimation.
            Animations.Add(SpriteAnimations.CountAnimation(posescount, 0, 1.0f, type));
        }

        public TextureEntry(string name, int posewidth, int poseheight, int posescount, AnimationType type) : this(name, posewidth, poseheight, posescount, type, -1)
        {

        }

        public TextureEntry(string name, int posewidth, int poseheight, int posescount, float time, AnimationType type, int currentpose)
        {
            Textures.Add(new TextureDefinition(name, posewidth, poseheight, posescount, currentpose));
            Animations.Add(SpriteAnimations.CountAnimation(posescount, 0, time, type));
        }

        public TextureEntry(string name, int posewidth, int poseheight, int posescount, float time, AnimationType type) : this(name, posewidth, poseheight, posescount, time, type, -1)
        {

        }

        /// <summary>
        /// The definition's CurrentPose is -1. The custom origin is kept only as fractions, because
        /// Origins has no size yet.
        /// </summary>
        public TextureEntry(string name, int posewidth, int poseheight, int posescount, float xpercent, float ypercent)
        {
            Textures.Add(new TextureDefinition(name, posewidth, poseheight, posescount));
            Animations.Add(SpriteAnimations.CountAnimation(posescount));
            // Origins is still 0 by 0 here, so Custom sits at (0,0) until Load calls Origins.Set
            // with the pose size.
            Origins.SetCustomOrigin(xpercent, ypercent);
        }

        public TextureEntry(string name)
        {
            Textures.Add(new TextureDefinition(name, 0, 0, 0));
            // A single-frame animation showing pose 0, matching the one full-image rectangle that
            // Load builds for PoseCount 0.
            Animations.Add(new SpriteAnimation(new int[] { 0 }, 1f));
        }

        /// <summary>
        /// ratio is not used here.
        /// </summary>
        public TextureEntry(string name, float ratio)
        {
            // Same setup as the name-only constructor.
            Textures.Add(new TextureDefinition(name, 0, 0, 0));
            Animations.Add(new SpriteAnimation(new int[] { 0 }, 1f));
        }

        /// <summary>
        /// Wraps an already-created texture. Textures stays empty, Loaded stays false and
        /// CurrentIndex stays -1, so Load must not be called on an entry built this way.
        /// </summary>
        public TextureEntry(Texture2D texture)
        {
            Texture = texture;
            Width = texture.Width;
            Height = texture.Height;
            Origins.Set(texture.Width, texture.Height);

            Animations.Add(new SpriteAnimation(new int[] { 0 }, 1f));

            // One rectangle over the whole image, matching the single frame 0.
            PosesRectangles = new Rect[1];
            PosesRectangles[0] = new Rect(0, 0, Texture.Width, Texture.Height);
            Posed = false;
        }

        /// <summary>
        /// For ForwardsBackwards, the frames are mirrored without repeating the last frame.
        /// Example: PoseCount 4 turns 0,1,2,3 into 0,1,2,3,2,1,0. This assumes the animation has at
        /// least PoseCount frames and that PoseCount is at least 1. The animation is added to the
        /// list before its frames are replaced.
        /// </summary>
        public void AddAnimation(SpriteAnimation animation, AnimationType type)
        {
            // Frames are replaced on this same object afterwards, so the list entry reflects the
            // mirrored frames.
            Animations.Add(animation);
            if (type == AnimationType.ForwardsBackwards)
            {
                // The size comes from the entry's PoseCount, which Load sets, not from the
                // animation's own frame count. Before a posed Load, PoseCount is 0, so the length
                // is -1 and the allocation throws.
                int[] newframes = new int[(PoseCount * 2) - 1];

                for (int i = 0; i < PoseCount; i++)
                {
                    newframes[i] = animation.Frames[i];
                }

                for (int i = PoseCount - 2; i >= 0; i--)
                {
                    // Fills the mirrored half from the end of the array. Example, PoseCount 4:
                    // frame 2 goes to slot 4 and frame 0 to slot 6.
                    newframes[PoseCount + PoseCount - 2 - i] = animation.Frames[i];
                }

                animation.Frames = newframes;
                // Length doubles even though the frame count grows from n to 2n-1.
                animation.Length *= 2f;
            }
        }

        public void AddAnimation(SpriteAnimation animation)
        {
            AddAnimation(animation, AnimationType.Forwards);
        }

        /// <summary>
        /// For each pose, measures how many rows and columns at each edge contain no pixel with
        /// alpha 250 or more. This needs Texture and PosesRectangles set, and reads the whole
        /// texture once.
        /// </summary>
        public void GeneratePadding()
        {
            // GetData copies every pixel in row-major order, so a pixel at (x, y) is at y *
            // Texture.Width + x.
            Color[] data = new Color[Texture.Width * Texture.Height];
            Texture.GetData(data);

            // Replaced on each call, one Margin per current pose rectangle.
            Paddings = new Margin[PosesRectangles.Length];

            for (int i = 0; i < PosesRectangles.Length; i++)
            {
                Rect rect = PosesRectangles[i];
                Margin margin = new Margin(0);
                bool done = false;

                // Scans rows top-down; the first row holding an opaque pixel sets Top, and done
                // stops both loops.
                for (int y = rect.Top; y < rect.Bottom; y++)
                {
                    for (int x = rect.Left; x < rect.Right; x++)
                    {
                        int index = (y * Texture.Width) + x;
                        // Guards against poses that run past the bottom of the texture.
                        if (index < data.Length && data[index].A >= 250)
                        {
                            // Example: a pose starting at y 34 whose first opaque row is 37 gets
                            // Top 3.
                            margin.Top = y - rect.Top;
                            done = true;
                            break;
                        }
                    }

                    if (done)
                    {
                        break;
                    }
                }

                // done is reset so each of the four edge scans stops on its own.
                done = false;
                for (int y = rect.Bottom - 1; y >= rect.Top; y--)
                {
                    for (int x = rect.Left; x < rect.Right; x++)
                    {
                        int index = (y * Texture.Width) + x;
                        if (index < data.Length && data[index].A >= 250)
                        {
                            // Bottom and Right count the empty rows or columns from the outer
                            // edge, as Top and Left do. Example: in a 10-tall pose whose lowest
                            // opaque row is 7, Bottom is 2. A fully transparent pose leaves every
                            // margin at 0.
                            margin.Bottom = rect.Bottom - 1 - y;
                            done = true;
                            break;
                        }
                    }

                    if (done)
                    {
                        break;
                    }
                }

                done = false;
                // Scans column by column from the left; the outer loop is x, so whole columns are
                // checked before moving right.
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    for (int y = rect.Top; y < rect.Bottom; y++)
                    {
                        int index = (y * Texture.Width) + x;
                        if (index < data.Length && data[index].A >= 250)
                        {
                            // Example: a pose starting at x 1 whose first opaque column is 5 gets
                            // Left 4.
                            margin.Left = x - rect.Left;
                            done = true;
                            break;
                        }
                    }

                    if (done)
                    {
                        break;
                    }
                }

                done = false;
                // Mirrors the left scan from the last column inward.
                for (int x = rect.Right - 1; x >= rect.Left; x--)
                {
                    for (int y = rect.Top; y < rect.Bottom; y++)
                    {
                        int index = (y * Texture.Width) + x;
                        if (index < data.Length && data[index].A >= 250)
                        {
                            // Counted from the outer edge. Example: a pose with Right 33 whose
                            // last opaque column is 30 gets Right 2.
                            margin.Right = rect.Right - 1 - x;
                            done = true;
                            break;
                        }
                    }

                    if (done)
                    {
                        break;
                    }
                }
                // Margins run in the same order as PosesRectangles, so pose i's padding is
                // Paddings[i].
                Paddings[i] = margin;
            }
        }

        /// <summary>
        /// Loads one definition and rebuilds everything that depends on its size: Width, Height,
        /// the pose rectangles, the anchors and, optionally, the padding.
        /// </summary>
        public void Load(int index, ContentManager content)
        {
            // An out-of-range index falls back to the first definition rather than throwing.
            if (index < 0 || index >= Textures.Count)
            {
                index = 0;
            }

            TextureDefinition texdef = Textures[index];

            // Asset loading goes through the given ContentManager using the definition's Name.
            Texture = content.Load<Texture2D>(texdef.Name);
            Width = Texture.Width;
            Height = Texture.Height;
            Loaded = true;

            CurrentIndex = index;
            // Only the scale and the index are switched here; the texture fields above are
            // overwritten on every call.
            CurrentScale = texdef.Scale;

            // A definition without poses is shown whole, so the anchors cover the full image.
            if (texdef.PoseCount == 0)
            {
                Origins.Set(Texture.Width, Texture.Height);
                // The pose array is reused when possible, so Rect instances already held elsewhere
                // stay current.
                if (PosesRectangles == null)
                {
                    PosesRectangles = new Rect[1];
                    PosesRectangles[0] = new Rect(0, 0, Texture.Width, Texture.Height);
                    Posed = false;
                }
                else
                {
                    // A longer array left by an earlier posed load keeps its length; only slot 0
                    // is reset to the full image.
                    PosesRectangles[0].Set(0, 0, Texture.Width, Texture.Height);
                    Posed = false;
                }
            }
            else
            {
                // The grid settings are copied from the definition, replacing those of any earlier
                // load, CurrentPose included.
                PoseWidth = texdef.PoseWidth;
                PoseHeight = texdef.PoseHeight;
                PoseCount = texdef.PoseCount;
                Posed = true;
                CurrentPose = texdef.CurrentPose;
                if (PosesRectangles == null)
                {
                    PosesRectangles = new Rect[PoseCount];
                    int j = 0;

                    // The 1-pixel offsets put the first cell at (1,1), not at (0,0).
                    int deltax = 1;
                    int deltay = 1;
                    // Poses sit in a grid with a 1-pixel gap before each cell on both axes.
                    // Example: a 130-wide texture with 32-wide poses fits 130/33 = 3 per row, and
                    // pose 4 starts at (34,34). At least one pose per row is assumed, even when
                    // the pose is wider than the texture.
                    int numberinrow = Texture.Width / (PoseWidth + deltax);
                    if (numberinrow == 0) { numberinrow = 1; }

                    // i advances one full row of poses at a time, and j counts rows, which sets
                    // each cell's y.
                    for (int i = 0; i < PoseCount; i += numberinrow)
                    {
                        for (int col = 0; col < numberinrow; col++)
                        {
                            // Cell position is x = 1 + col * (PoseWidth + 1) and y = 1 + j *
                            // (PoseHeight + 1). Example: 32 by 32 poses with 3 per row put pose 5
                            // (row 1, col 2) at (67,34).
                            Rect rect = new Rect(deltax + (col * (PoseWidth + deltax)), deltay + (j * (PoseHeight + deltay)), PoseWidth, PoseHeight);
                            int currentindex = i + col;
                            // The last row may be partial, so columns past PoseCount are skipped.
                            if (PosesRectangles.Length > currentindex)
                            {
                                PosesRectangles[currentindex] = rect;
                            }
                        }
                        j += 1;
                    }
                }
                else
                {
                    // A different pose count needs a new array; the layout is the same as in the
                    // first branch.
                    if (PosesRectangles.Length != PoseCount)
                    {
                        PosesRectangles = new Rect[PoseCount];
                        int j = 0;

                        int deltax = 1;
                        int deltay = 1;
                        int numberinrow = Texture.Width / (PoseWidth + deltax);
                        if (numberinrow == 0) { numberinrow = 1; }

                        for (int i = 0; i < PoseCount; i += numberinrow)
                        {
                            for (int col = 0; col < numberinrow; col++)
                            {
                                Rect rect = new Rect(deltax + (col * (PoseWidth + deltax)), deltay + (j * (PoseHeight + deltay)), PoseWidth, PoseHeight);
                                int currentindex = i + col;
                                if (PosesRectangles.Length > currentindex)
                                {
                                    PosesRectangles[currentindex] = rect;
                                }
                            }
                            j += 1;
                        }
                    }
                    else
                    {
                        // Same count: each existing Rect is moved in place with Set instead of
                        // being replaced.
                        int j = 0;
                        int deltax = 1;
                        int deltay = 1;
                        int numberinrow = Texture.Width / (PoseWidth + deltax);
                        if (numberinrow == 0) { numberinrow = 1; }
                        for (int i = 0; i < PoseCount; i += numberinrow)
                        {
                            for (int col = 0; col < numberinrow; col++)
                            {
                                int currentindex = i + col;
                                if (PosesRectangles.Length > currentindex)
                                {
                                    PosesRectangles[currentindex].Set(deltax + (col * (PoseWidth + deltax)), deltay + (j * (PoseHeight + deltay)), PoseWidth, PoseHeight);
                                }
                            }
                            j += 1;
                        }
                    }
                }

                // The anchors describe a single pose, not the whole sheet.
                Origins.Set(PoseWidth, PoseHeight);
            }

            // Padding runs after the pose rectangles are final, since it measures inside them.
            if (AutoPadding)
            {
                GeneratePadding();
            }

        }
    }

    /// <summary>
    /// Factories for frame sequences that count upward through consecutive pose indices.
    /// </summary>
    public static class SpriteAnimations
    {
        /// <summary>
        /// Produces the frames begin through begin+Poses-1 over the given time. ForwardsBackwards
        /// mirrors them back without repeating the last frame and doubles the length. Example: 3
        /// poses give 0,1,2,1,0. Zero poses make the mirrored array length -1, which throws.
        /// </summary>
        public static SpriteAnimation CountAnimation(int Poses, int begin, float time, AnimationType type)
        {
            // The Frames array starts at exactly Poses entries and is filled with begin, begin+1
            // and so on. Example: Poses 3 and begin 4 give 4,5,6.
            SpriteAnimation anim = new SpriteAnimation(new int[Poses], time);
            int current = 0;
            for (int i = begin; i < begin + Poses; i++)
            {
                anim.Frames[current++] = i;
            }

            if (type == AnimationType.ForwardsBackwards)
            {
                // Example: 3 poses give a 5-slot array holding 0,1,2,1,0.
                int[] newframes = new int[(Poses * 2) - 1];

                for (int i = 0; i < Poses; i++)
                {
                    newframes[i] = anim.Frames[i];
                }

                for (int i = Poses - 2; i >= 0; i--)
                {
                    // Writes from the end backwards. For Poses 3, frame 1 goes to slot 3 and frame
                    // 0 to slot 4.
                    newframes[Poses + Poses - 2 - i] = anim.Frames[i];
                }

                anim.Frames = newframes;
                // The duration doubles, so each frame keeps roughly its original share of time.
                anim.Length *= 2f;
            }

            return anim;
        }

        /// <summary>
        /// Defaults to Forwards, so no mirroring happens.
        /// </summary>
        public static SpriteAnimation CountAnimation(int Poses, int begin, float time)
        {
            return CountAnimation(Poses, begin, time, AnimationType.Forwards);
        }

        /// <summary>
        /// Defaults to a 1-second duration.
        /// </summary>
        public static SpriteAnimation CountAnimation(int Poses, int begin)
        {
            return CountAnimation(Poses, begin, 1f);
        }

        /// <summary>
        /// Starts counting at pose 0.
        /// </summary>
        public static SpriteAnimation CountAnimation(int Poses)
        {
            return CountAnimation(Poses, 0);
        }



    }



}
