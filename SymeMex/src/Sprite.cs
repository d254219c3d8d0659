/*
 * Draws one animated sprite with SpriteBatch and answers geometry questions about it: bounding
 * boxes, screen rectangles and point hit tests. The frame on screen is chosen by three inherited
 * fields kept in step with each other: currentframe indexes CurrentAnimation.Frames, that entry
 * becomes CurrentPose, and CurrentPose picks currentrect from Entry.PosesRectangles. Setup, Step
 * and StepTo always write all three together, so any new frame change must do the same. Every draw
 * and hit method reads currentrect, Origin, Scale and Rotation at call time. Static mouse fields
 * are shared by all sprites and advance only through StaticUpdate.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Windows.Forms;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace SymeMex
{
    public class Sprite : FullSpriteManagerBase, FullComponent
    {
        /// <summary>
        /// Passed to SpriteBatch.Draw as the layer depth in every instance draw call.
        /// </summary>
        public float Depth;
        /// <summary>
        /// Flip flags passed to every instance draw call.
        /// </summary>
        public SpriteEffects currenteffects;
        /// <summary>
        /// Refreshed from GetBoundingBox by Update only while AutoUpdateBoundingBox is true;
        /// otherwise it keeps whatever was last assigned.
        /// </summary>
        public Rectangle BoundingBox;
        public bool AutoUpdateBoundingBox;

        /// <summary>
        /// Entry is assigned first because the posed branch reads Entry.PosesRectangles through
        /// SetMultiplePoses. Until a pose is chosen, currentrect spans the whole texture. A posed
        /// entry with CurrentPose &gt;= 0 is frozen on that frame, with IsMultiplePoses false; a
        /// negative CurrentPose leaves the sprite on frame 0 with multiple poses enabled.
        /// </summary>
        private void Setup(TextureEntry entry, ImageOrigin origin)
        {
            Entry = entry;
            currentrect = new Rect(0, 0, entry.Texture.Width, entry.Texture.Height);
            Origin = entry.Origins.Get(origin);
            this.Rotation = 0;
            this.Scale = 1;
            this.Color = Color.White;
            this.Position = Vector2.Zero;
            if (entry.Posed)
            {
                this.SetMultiplePoses(entry.PoseWidth, entry.PoseHeight, entry.PoseCount);
                if (entry.CurrentPose >= 0)
                {
                    currentframe = entry.CurrentPose;
                    CurrentPose = this.CurrentAnimation.Frames[entry.CurrentPose];
                    currentrect = Entry.PosesRectangles[CurrentPose];
                    this.IsMultiplePoses = false;
                }
            }
            else
            {
                this.SetCurrentAnimation(0);
            }
        }

        public Position Origin = new Position();

        /// <summary>
        /// Wraps a bare texture in a new TextureEntry so it can share the entry-based setup.
        /// </summary>
        public Sprite(Texture2D texture, ImageOrigin origin)
        {
            TextureEntry entry = new TextureEntry(texture);
            this.Setup(entry, origin);
        }

        public Sprite(Texture2D texture)
            : this(texture, ImageOrigin.Center)
        {
        }

        public Sprite(TextureEntry entry, ImageOrigin origin)
        {
            this.Setup(entry, origin);
        }

        public Sprite(TextureEntry entry)
            : this(entry, ImageOrigin.Center)
        {
        }

        /// <summary>
        /// When anim is given, drawnByManager true registers a SingleDrawableAnimation wrapper; drawnByManager false
        /// registers the sprite itself. A null anim leaves the sprite unregistered.
        /// </summary>
        public Sprite(TextureEntry entry, AnimationManager anim, ImageOrigin origin, bool drawnByManager)
        {
            this.Setup(entry, origin);
            if (anim != null)
            {
                if (drawnByManager)
                {
                    anim.AddDrawableAnimation(new SingleDrawableAnimation(this, this));
                }
                else
                {
                    anim.AddAnimation(this);
                }
            }
        }

        public Sprite(TextureEntry entry, AnimationManager anim, ImageOrigin origin)
            : this(entry, anim, origin, false)
        {
        }

        public Sprite(TextureEntry entry, AnimationManager anim)
            : this(entry, anim, ImageOrigin.Center)
        {
        }

        /// <summary>
        /// Setup runs first through the chained constructor, then the frame is pinned to index
        /// posestop of CurrentAnimation.Frames. That index must exist, or the array access throws.
        /// </summary>
        public Sprite(TextureEntry entry, int posestop, ImageOrigin origin)
            : this(entry, origin)
        {
            currentframe = posestop;
            CurrentPose = this.CurrentAnimation.Frames[posestop];
            currentrect = Entry.PosesRectangles[CurrentPose];
            this.IsMultiplePoses = false;
        }

        public Sprite(TextureEntry entry, int posestop)
            : this(entry, posestop, ImageOrigin.Center)
        {
        }


        /// <summary>
        /// Random.Next excludes its upper bound, so each coordinate lands in [p - radius, p +
        /// radius - 1]. Example: X 100 and radius 5 give 95..104. Radius 0 returns the truncated
        /// point itself; a negative radius makes Next throw.
        /// </summary>
        public void RandomizePosition(Vector2 position, int radius)
        {
            this.Position = new Vector2(
                BaseGame.Random.Next(((int)position.X) - radius, ((int)position.X) + radius),
                BaseGame.Random.Next(((int)position.Y) - radius, ((int)position.Y) + radius));
        }

        /// <summary>
        /// True once currentframe sits on the last frame index, which is where Step stops
        /// advancing.
        /// </summary>
        public bool AnimationEnded()
        {
            return currentframe == CurrentAnimation.Frames.Length - 1;
        }

        /// <summary>
        /// The matrix is applied to row vectors left to right: scale, then rotate about the origin,
        /// then move to Position. The four origin-relative corners of the frame are transformed and
        /// their axis-aligned extent is returned. Example: a 100x50 frame, Origin (50,25), Scale 1,
        /// Rotation π/2, Position (200,200) maps the corners to x 175..225 and y 150..250, giving
        /// (175,150,50,100). Only Scale is used here, not Entry.CurrentScale.
        /// </summary>
        public Rectangle GetBoundingBox()
        {
            Matrix transform = Matrix.CreateTranslation(new Vector3(0, 0, 0))
                    * Matrix.CreateScale(this.Scale)
                    * Matrix.CreateRotationZ(this.Rotation)
                    * Matrix.CreateTranslation(new Vector3(this.Position, 0));

            // Frame placed in local space so that Origin sits at (0,0), which makes the rotation
            // pivot on the origin.
            var localFrame = new Rectangle(-(int)(this.Origin.X), -(int)(this.Origin.Y), currentrect.Width, currentrect.Height);

            Vector2 v1 = new Vector2(localFrame.Left, localFrame.Top);
            Vector2 v2 = new Vector2(localFrame.Right, localFrame.Top);
            Vector2 v3 = new Vector2(localFrame.Left, localFrame.Bottom);
            Vector2 v4 = new Vector2(localFrame.Right, localFrame.Bottom);

            Vector2.Transform(ref v1, ref transform, out v1);
            Vector2.Transform(ref v2, ref transform, out v2);
            Vector2.Transform(ref v3, ref transform, out v3);
            Vector2.Transform(ref v4, ref transform, out v4);

            // Componentwise min and max of the four corners give the enclosing box; the int casts
            // truncate.
            Vector2 min2 = Vector2.Min(Vector2.Min(v1, v2), Vector2.Min(v3, v4));
            Vector2 max2 = Vector2.Max(Vector2.Max(v1, v2), Vector2.Max(v3, v4));
            return new Rectangle((int)min2.X, (int)min2.Y, (int)(max2.X - min2.X), (int)(max2.Y - min2.Y));

        }

        /// <summary>
        /// Unrotated screen rectangle using Scale alone. Example: Position (100,100), Origin
        /// (16,16), a 32x32 frame and Scale 2 give (68,68,64,64).
        /// </summary>
        public Rectangle GetRectangle()
        {
            return new Rectangle(
                (int)((this.Position.X) - (Origin.X * Scale)),
                (int)((this.Position.Y) - (Origin.Y * Scale)),
                (int)((currentrect.Width) * Scale),
                (int)((currentrect.Height) * Scale));
        }

        /// <summary>
        /// Padding comes from Entry.Paddings for the current pose and is applied in screen pixels
        /// after scaling, so it does not grow with Scale.
        /// </summary>
        public Rectangle GetPaddedRectangle()
        {
            Margin padd = Entry.Paddings[CurrentPose];
            return new Rectangle(
                (int)((this.Position.X) - (Origin.X * Scale) + padd.Left),
                (int)((this.Position.Y) - (Origin.Y * Scale) + padd.Top),
                (int)((currentrect.Width) * Scale - padd.Left - padd.Right),
                (int)((currentrect.Height) * Scale - padd.Top - padd.Bottom));
        }

        /// <summary>
        /// Ignores rotation and includes edges on all sides. The scale is Scale times
        /// Entry.CurrentScale, matching what Draw renders. Example: Position (100,100), Origin
        /// (16,16), a 32x32 frame and a combined scale of 2 accept x and y from 68 to 132.
        /// </summary>
        public bool SimpleCheckHit(Vector2 point)
        {
            float scale = this.Scale * Entry.CurrentScale;
            float left = this.Position.X - Origin.X * scale;
            float right = left + currentrect.Width * scale;
            float top = this.Position.Y - Origin.Y * scale;
            float bottom = top + currentrect.Height * scale;
            return (point.X >= left && point.X <= right && point.Y >= top && point.Y <= bottom);
        }

        /// <summary>
        /// Same test as above, but the box is shrunk by padding in screen pixels, after scaling.
        /// </summary>
        public bool SimpleCheckHit(Vector2 point, Margin padding)
        {
            float scale = this.Scale * Entry.CurrentScale;
            float left = this.Position.X - Origin.X * scale + padding.Left;
            float right = left + currentrect.Width * scale - padding.Left - padding.Right;
            float top = this.Position.Y - Origin.Y * scale + padding.Top;
            float bottom = top + currentrect.Height * scale - padding.Top - padding.Bottom;
            return (point.X >= left && point.X <= right && point.Y >= top && point.Y <= bottom);
        }

       
        /// <summary>
        /// Instead of rotating the frame, the point is mapped back through the inverse transform
        /// into unscaled frame space, where Origin is at (0,0). It is then tested against the plain
        /// frame rectangle, so rotation is honoured. Rectangle.Contains includes the left and top
        /// edges and excludes the right and bottom ones.
        /// </summary>
        public bool CheckHit(Vector2 point)
        {
            Matrix transform = Matrix.CreateTranslation(new Vector3(0, 0, 0))
                * Matrix.CreateScale(Scale * Entry.CurrentScale)
                * Matrix.CreateRotationZ(Rotation)
                * Matrix.CreateTranslation(new Vector3(this.Position, 0));

            var myRect = new Rectangle(-(int)Origin.X, -(int)Origin.Y, currentrect.Width, currentrect.Height);
            var point2 = Vector2.Transform(point, Matrix.Invert(transform));

            if (myRect.Contains((int)point2.X, (int)point2.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Here the padding is removed in unscaled texture pixels before the transform, so it
        /// scales with the sprite, unlike SimpleCheckHit with a Margin.
        /// </summary>
        public bool CheckHit(Vector2 point, Margin padding)
        {
            Matrix transform = Matrix.CreateTranslation(new Vector3(0, 0, 0))
                * Matrix.CreateScale(Scale * Entry.CurrentScale)
                * Matrix.CreateRotationZ(Rotation)
                * Matrix.CreateTranslation(new Vector3(this.Position, 0));

            var myRect = new Rectangle(-(int)(Origin.X) + padding.Left, -(int)Origin.Y + padding.Top, currentrect.Width - padding.Left - padding.Right, currentrect.Height - padding.Top - padding.Bottom);
            var point2 = Vector2.Transform(point, Matrix.Invert(transform));

            if (myRect.Contains((int)point2.X, (int)point2.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets to the first frame of animation 0, keeping the three frame fields in step. It
        /// then refreshes BoundingBox through Update.
        /// </summary>
        public void SetMultiplePoses(int posewidth, int poseheight, int posescount)
        {
            SetCurrentAnimation(0);
            CurrentPose = 0;
            currentframe = 0;
            currentrect = Entry.PosesRectangles[CurrentPose];
            this.IsMultiplePoses = true;
            Update();
            Step(-1);
        }

        /// <summary>
        /// Shared by all sprites. Each frame, after StaticUpdate, PreviousMouseState holds the last
        /// state and CurrentMouseState the current one, which lets callers compare the two for
        /// press and release edges.
        /// </summary>
        public static MouseState PreviousMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
        public static MouseState CurrentMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();

        /// <summary>
        /// Meant to be called once per frame, before sprites read the mouse. Calling it twice in
        /// one frame makes both fields equal and hides any change.
        /// </summary>
        public static void StaticUpdate()
        {
            Sprite.PreviousMouseState = Sprite.CurrentMouseState;
            Sprite.CurrentMouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();
        }

        /// <summary>
        /// Only refreshes BoundingBox; it does not advance the animation.
        /// </summary>
        public void Update()
        {
            if (this.AutoUpdateBoundingBox)
            {
                BoundingBox = GetBoundingBox();
            }
        }

        // Events Start

        // /// Start OnMouseClick

        public class OnMouseClickedEventArgs : EventArgs
        {
            /// <summary>
            /// The mouse event argument classes carry no data; handlers get the sprite through the
            /// sender parameter.
            /// </summary>
            public OnMouseClickedEventArgs()
            {

            }
        }

        public event OnMouseClickedHandler OnMouseClicked;

        public delegate void OnMouseClickedHandler(object o, OnMouseClickedEventArgs e);

        // Stop OnMouseClick ///

        // Start OnMouseReleased //

        public class OnMouseReleasedEventArgs : EventArgs
        {
            public OnMouseReleasedEventArgs()
            {
            }
        }

        public event OnMouseReleasedHandler OnMouseReleased;

        public delegate void OnMouseReleasedHandler(object o, OnMouseReleasedEventArgs e);

        // Stop OnMouseReleased //

        // Start OnMouseEnter //

        public class OnMouseEnterEventArgs : EventArgs
        {
            public OnMouseEnterEventArgs()
            {
            }
        }

        public event OnMouseEnterHandler OnMouseEnter;

        public delegate void OnMouseEnterHandler(object o, OnMouseEnterEventArgs e);

        // Stop OnMouseEnter //

        // Start OnMouseLeave //

        public class OnMouseLeaveEventArgs : EventArgs
        {
            public OnMouseLeaveEventArgs()
            {
            }
        }

        public event OnMouseLeaveHandler OnMouseLeave;

        public delegate void OnMouseLeaveHandler(object o, OnMouseLeaveEventArgs e);

        // Stop OnMouseLeave //


        // Events End

        public void Step(int step)
        {
            // Advances up to step frames but stops on the last frame, never wrapping. Zero or
            // negative values leave the frame unchanged. Example: with 5 frames and currentframe
            // 3, Step(4) ends on index 4.
            for (int i = 0; i < step; i++)
            {
                if (currentframe == (this.CurrentAnimation.Frames.Length - 1))
                {
                    return;
                }
                currentframe++;
                this.CurrentPose = this.CurrentAnimation.Frames[currentframe];
                currentrect = Entry.PosesRectangles[CurrentPose];
            }
        }

        /// <summary>
        /// Jumps directly without clamping, so count must be a valid index into
        /// CurrentAnimation.Frames.
        /// </summary>
        public void StepTo(int count)
        {
            currentframe = count;
            this.CurrentPose = this.CurrentAnimation.Frames[currentframe];
            currentrect = Entry.PosesRectangles[CurrentPose];
        }

        /// <summary>
        /// Draws the entry's current pose with its centre origin at the entry's own scale, no
        /// rotation and layer depth 1.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, TextureEntry texture, Vector2 position, Color color)
        {
            spriteBatch.Draw(
                texture.Texture,
                position,
                texture.PosesRectangles[texture.CurrentPose].Rectangle,
                color, 0f, texture.Origins.Center, 1 * texture.CurrentScale, SpriteEffects.None, 1.0f);
        }

        /// <summary>
        /// Stretches the whole texture over rect, ignoring poses and origin.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, TextureEntry texture, Rectangle rect, Color color)
        {
            spriteBatch.Draw(texture.Texture, rect, color);
        }

        /// <summary>
        /// The origin is computed from the current pose rectangle. The final scale is the given
        /// scale times Entry.CurrentScale.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, TextureEntry texture, Vector2 position, Color color, ImageOrigin origin, float scale)
        {
            Rectangle rect = texture.PosesRectangles[texture.CurrentPose].Rectangle;
            Vector2 origin2 = ImageOriginsCollection.GetOrigin(rect, origin);
            spriteBatch.Draw(
                texture.Texture,
                position,
                rect,
                color, 0f, origin2, scale * texture.CurrentScale, SpriteEffects.None, 1.0f);
        }

        public static void Draw(SpriteBatch spriteBatch, TextureEntry texture, Vector2 position, Color color, ImageOrigin origin)
        {
            Rectangle rect = texture.PosesRectangles[texture.CurrentPose].Rectangle;
            Vector2 origin2 = ImageOriginsCollection.GetOrigin(rect, origin);
            spriteBatch.Draw(
                texture.Texture,
                position,
                rect,
                color, 0f, origin2, texture.CurrentScale, SpriteEffects.None, 1.0f);
        }

        /// <summary>
        /// Main draw. The size on screen is Scale times Entry.CurrentScale, pivoting on Origin.
        /// </summary>
        public void Draw(SpriteBatch sb)
        {
            sb.Draw(Entry.Texture, this.Position, currentrect.Rectangle, this.Color, this.Rotation, this.Origin, this.Scale * this.Entry.CurrentScale, currenteffects, this.Depth);
        }

        /// <summary>
        /// Tiles the current frame across rect, row by row, from its top-left. A tile's scaled size
        /// must be at least 1 pixel, or the integer division throws. The last column and row are
        /// partial and show only the frame's top-left part, the remainder divided by Scale in
        /// frame pixels. Example: rect width 100 with a 30-pixel
        /// tile gives 3 full columns plus one of 10 pixels. Each tile is rotated about its own
        /// corner, because the origin is zero.
        /// </summary>
        public void DrawRepeated(SpriteBatch sb, Rectangle rect)
        {
            int rep_width = (int)(Scale * currentrect.Width);
            int rep_height = (int)(Scale * currentrect.Height);
            int rep_x = rect.Width / rep_width;
            int rep_y = rect.Height / rep_height;
            int rest_x = rect.Width % rep_width;
            int rest_y = rect.Height % rep_height;
            // A partial remainder adds one more column or row, so the tiles always reach rect's
            // far edge.
            if (rest_x != 0)
                rep_x++;
            if (rest_y != 0)
                rep_y++;
            for (int j = 0; j < rep_y; j++)
            {
                if (j == rep_y - 1 && rest_y != 0)
                {
                    for (int i = 0; i < rep_x; i++)
                    {
                        if (i == rep_x - 1 && rest_x != 0)
                        {
                            // Corner tile, cropped in both directions.
                            Rectangle srcrect = new Rectangle(currentrect.X, currentrect.Y, (int)(rest_x / Scale), (int)(rest_y / Scale));
                            Rectangle dstrect = new Rectangle(rect.X + i * rep_width, rect.Y + j * rep_height, rest_x, rest_y);
                            sb.Draw(Entry.Texture, dstrect, srcrect, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
                        }
                        else
                        {
                            // Bottom row, cropped only in height.
                            Rectangle srcrect = new Rectangle(currentrect.X, currentrect.Y, currentrect.Width, (int)(rest_y / Scale));
                            Rectangle dstrect = new Rectangle(rect.X + i * rep_width, rect.Y + j * rep_height, rep_width, rest_y);
                            sb.Draw(Entry.Texture, dstrect, srcrect, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);

                        }
                    }
                }
                else
                {
                    for (int i = 0; i < rep_x; i++)
                    {
                        if (i == rep_x - 1 && rest_x != 0)
                        {
                            // Right column, cropped only in width.
                            Rectangle srcrect = new Rectangle(currentrect.X, currentrect.Y, (int)(rest_x / Scale), currentrect.Height);
                            Rectangle dstrect = new Rectangle(rect.X + i * rep_width, rect.Y + j * rep_height, rest_x, rep_height);
                            sb.Draw(Entry.Texture, dstrect, srcrect, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
                        }
                        else
                        {
                            Rectangle dstrect = new Rectangle(rect.X + i * rep_width, rect.Y + j * rep_height, rep_width, rep_height);
                            sb.Draw(Entry.Texture, dstrect, currentrect.Rectangle, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
                        }
                    }
                }
            }
        }

        public void DrawColored(SpriteBatch sb, Color color)
        {
            sb.Draw(Entry.Texture, this.Position, currentrect.Rectangle, color, this.Rotation, this.Origin, this.Scale * this.Entry.CurrentScale, currenteffects, this.Depth);
        }

        /// <summary>
        /// The colour is replaced by CyraRen.By(Color, opacity); the rest matches Draw.
        /// </summary>
        public void DrawOpacity(SpriteBatch sb, float opacity)
        {
            sb.Draw(Entry.Texture, this.Position, currentrect.Rectangle, CyraRen.By(Color, opacity), this.Rotation, this.Origin, this.Scale * this.Entry.CurrentScale, currenteffects, this.Depth);
        }


        public void DrawInPosition(SpriteBatch sb, Vector2 pos)
        {
            sb.Draw(Entry.Texture, pos, currentrect.Rectangle, this.Color, this.Rotation, this.Origin, this.Scale * this.Entry.CurrentScale, currenteffects, this.Depth);
        }

        public void DrawColoredInPosition(SpriteBatch sb, Vector2 pos, Color col)
        {
            sb.Draw(Entry.Texture, pos, currentrect.Rectangle, col, this.Rotation, this.Origin, this.Scale * this.Entry.CurrentScale, currenteffects, this.Depth);
        }

        /// <summary>
        /// Stretches the frame to rect without keeping its proportions; the origin is zero, so any
        /// rotation pivots on rect's corner.
        /// </summary>
        public void DrawInRectangle(SpriteBatch sb, Rectangle rect)
        {
            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Cross-fades the current frame into the next one using frameblend. The current frame is
        /// tinted 1.5 minus frameblend and the next one frameblend. XNA clamps float colour parts
        /// to 0..1, so at frameblend 0.8 the two weights are 0.7 and 0.8, and at 0.5 or below the
        /// current frame is fully opaque. On the last frame only the current frame is drawn.
        /// </summary>
        public void DrawFadedInRectangle(SpriteBatch sb, Rectangle rect)
        {
            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, new Color(1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend), this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
            if (currentframe < CurrentAnimation.Frames.Length - 1)
            {
                sb.Draw(Entry.Texture, rect, Entry.PosesRectangles[CurrentAnimation.Frames[currentframe + 1]].Rectangle, new Color(frameblend, frameblend, frameblend, frameblend), this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
            }
        }

        /// <summary>
        /// Same cross-fade at Position around Origin. Its scale is Scale alone, without
        /// Entry.CurrentScale.
        /// </summary>
        public void DrawFaded(SpriteBatch sb)
        {
            sb.Draw(Entry.Texture, this.Position, currentrect.Rectangle, new Color(1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend, 1.5f - frameblend), this.Rotation, this.Origin, this.Scale, currenteffects, this.Depth);
            if (currentframe < CurrentAnimation.Frames.Length - 1)
            {
                sb.Draw(Entry.Texture, this.Position, Entry.PosesRectangles[CurrentAnimation.Frames[currentframe + 1]].Rectangle, new Color(frameblend, frameblend, frameblend, frameblend), this.Rotation, this.Origin, this.Scale, this.currenteffects, this.Depth);
            }
        }

        /// <summary>
        /// Resizes rect to the frame's aspect ratio and centres it, using integer division. The
        /// branch depends on whether the frame is wider than tall, not on rect's shape. Example: a
        /// 200x100 frame in rect (0,0,100,100) gives (0,25,100,50) without fill and (-50,0,200,100)
        /// with fill, which spills past rect's sides. A zero frame height or width makes the
        /// division throw.
        /// </summary>
        public void DrawInRectangleProportional(SpriteBatch sb, Rectangle rect, bool fill, float opacity)
        {
            if (fill)
            {
                // With fill, a wide frame keeps rect's height and its width is recomputed. A tall
                // or square frame keeps rect's width and its height is recomputed.
                if (currentrect.Width > currentrect.Height)
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);
                }
                else
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
            }
            else
            {
                // Without fill, the kept dimension swaps. This usually fits the frame inside rect
                // instead.
                if (currentrect.Width > currentrect.Height)
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
                else
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);

                }
            }

            // The tint comes from CyraRen.By(Color, opacity).
            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, CyraRen.By(Color, opacity), this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Same sizing as the opacity overload, drawn with the sprite's own Color.
        /// </summary>
        public void DrawInRectangleProportional(SpriteBatch sb, Rectangle rect, bool fill)
        {
            if (fill)
            {
                if (currentrect.Width > currentrect.Height)
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);
                }
                else
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
            }
            else
            {
                if (currentrect.Width > currentrect.Height)
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
                else
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);

                }
            }

            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Always takes the non-fill sizing, so it matches the overload with fill false.
        /// </summary>
        public void DrawInRectangleProportional(SpriteBatch sb, Rectangle rect)
        {
            if (currentrect.Width > currentrect.Height)
            {
                int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                int change = (rect.Height - tempheight) / 2;
                rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
            }
            else
            {
                int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                int change = (rect.Width - tempwidth) / 2;
                rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);

            }


            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, this.Color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Stretches without keeping proportions, tinted with the given colour.
        /// </summary>
        public void DrawColoredInRectangle(SpriteBatch sb, Rectangle rect, Color color)
        {
            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Proportional sizing as in DrawInRectangleProportional, with an explicit tint.
        /// </summary>
        public void DrawColoredInRectangleProportional(SpriteBatch sb, Rectangle rect, Color color, bool fill)
        {
            if (fill)
            {
                if (currentrect.Width > currentrect.Height)
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);
                }
                else
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
            }
            else
            {
                if (currentrect.Width > currentrect.Height)
                {
                    int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                    int change = (rect.Height - tempheight) / 2;
                    rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
                }
                else
                {
                    int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                    int change = (rect.Width - tempwidth) / 2;
                    rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);

                }
            }

            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

        /// <summary>
        /// Non-fill proportional sizing with an explicit tint.
        /// </summary>
        public void DrawColoredInRectangleProportional(SpriteBatch sb, Rectangle rect, Color color)
        {
            if (currentrect.Width > currentrect.Height)
            {
                int tempheight = currentrect.Height * rect.Width / currentrect.Width;
                int change = (rect.Height - tempheight) / 2;
                rect = new Rectangle(rect.X, rect.Y + change, rect.Width, tempheight);
            }
            else
            {
                int tempwidth = (currentrect.Width * rect.Height) / currentrect.Height;
                int change = (rect.Width - tempwidth) / 2;
                rect = new Rectangle(rect.X + change, rect.Y, tempwidth, rect.Height);

            }


            sb.Draw(Entry.Texture, rect, currentrect.Rectangle, color, this.Rotation, Vector2.Zero, this.currenteffects, this.Depth);
        }

    }
}
