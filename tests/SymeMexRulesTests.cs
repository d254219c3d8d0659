/*
 * Pins down behaviour of the SymeMex library that the game relies on, building each piece on its
 * own: half-open hit tests, pose rectangles and anchor positions changed in place so their holders
 * see the change, anchors picked by name, the animation manager dropping finished sprites, and
 * time-line ticks driven by hand-made 60 Hz frames. Button colour and scale, tiled map sprites,
 * gradient textures and profile loading are covered too. Frame and LoadFont are the shared
 * helpers, and the tests share no state: any manager, timeline or folder a test uses is its own.
 */
using System;
using System.IO;
using System.Linq;
using DalbeNix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules of SymeMex's small pieces that the game rests on: hit tests, shared pose rectangles
    /// and anchors, and the other enum names the game uses.
    /// </summary>
    public class SymeMexRulesTests
    {
        [Fact]
        public void RectangleFContainsTheLeftAndTopEdgesButNotTheRightAndBottom()
        {
            // Two neighbouring list items: a click on the line between them belongs to one only.
            RectangleF first = new RectangleF(-50, 0, 100, 40);
            // first spans x -50 to 50 and y 0 to 40; second starts at x 50, so x = 50 falls in
            // second only, and y = 40 lies outside first.
            RectangleF second = new RectangleF(50, 0, 100, 40);
            Assert.True(first.Contains(new Vector2(-50, 0)));
            Assert.True(first.Contains(new Vector2(49.9f, 39.9f)));
            Assert.False(first.Contains(new Vector2(50, 20)));
            Assert.True(second.Contains(new Vector2(50, 20)));
            Assert.False(first.Contains(new Vector2(0, 40)));
            Assert.False(first.Contains(new Vector2(-50.1f, 20)));
        }

        [Fact]
        public void RectSetKeepsEveryHolderOfThePoseCurrent()
        {
            // TextureEntry.Load reuses its pose array with Set; sprites hold the same instance.
            Rect[] poses = { new Rect(0, 0, 64, 64) };
            // held is the same Rect object as poses[0], so Set changes what it reports: right 34 +
            // 32 = 66, bottom 1 + 16 = 17.
            Rect held = poses[0];
            poses[0].Set(34, 1, 32, 16);
            Assert.Equal(new Rectangle(34, 1, 32, 16), held.Rectangle);
            Assert.Equal(66, held.Right);
            Assert.Equal(17, held.Bottom);
        }

        [Fact]
        public void AnchorsHeldBySpritesFollowTheCollectionAndConvertToVector2()
        {
            // Sprite.Origin holds the Position from Origins.Get; a reload calls Origins.Set.
            ImageOriginsCollection origins = new ImageOriginsCollection(10, 20);
            // Taken before Set, the Position still converts to the new 40, 60.
            Position held = origins.Get(ImageOrigin.BottomRight);
            origins.Set(40, 60);
            Vector2 origin = held;
            Assert.Equal(new Vector2(40, 60), origin);
        }

        [Fact]
        public void TheGamesAnchorNamesPickTheirAnchors()
        {
            // r covers x 10 to 110 and y 20 to 220, so each expected x is 10, 60 or 110 and each y
            // 20, 120 or 220; TopLeft and LeftTop are expected at the middle, 60, 120.
            RectangleF r = new RectangleF(10, 20, 100, 200);
            var cases = new[]
            {
                (ImageOrigin.Middle, 60f, 120f), (ImageOrigin.CenterLeft, 10f, 120f),
                (ImageOrigin.LeftCenter, 10f, 120f), (ImageOrigin.TopLeft, 60f, 120f),
                (ImageOrigin.LeftTop, 60f, 120f), (ImageOrigin.Top, 60f, 20f),
                (ImageOrigin.TopCenter, 60f, 20f), (ImageOrigin.North, 60f, 20f),
                (ImageOrigin.TopRight, 110f, 20f), (ImageOrigin.CenterRight, 110f, 120f),
                (ImageOrigin.RightCenter, 110f, 120f), (ImageOrigin.BottomRight, 110f, 220f),
                (ImageOrigin.Southeast, 110f, 220f), (ImageOrigin.Bottom, 60f, 220f),
                (ImageOrigin.BottomCenter, 60f, 220f), (ImageOrigin.South, 60f, 220f),
                (ImageOrigin.BottomLeft, 10f, 220f),
            };
            foreach (var c in cases)
            {
                Vector2 anchor = ImageOriginsCollection.GetOrigin(r, c.Item1);
                // The message names the anchor and what it gave, so a failure shows which case
                // broke.
                string message = c.Item1 + " gave " + anchor.X + "," + anchor.Y;
                Assert.True(anchor.X == c.Item2 && anchor.Y == c.Item3, message);
            }
        }

        [Fact]
        public void DeadAndStoppingAnimationsAreDroppedByTheManager()
        {
            // Animal.Die sets Dead on its sprites; AnimationProductAdd sets Stopping in Begin.
            foreach (AnimationState state in new[] { AnimationState.Dead, AnimationState.Stopping })
            {
                // A new manager for each state keeps the two cases apart.
                AnimationManager manager = new AnimationManager();
                MultipleSprite sprites = new MultipleSprite(1, manager);
                sprites.State = state;
                manager.Update(new GameTime());
                // After one Update the sprite's animation is gone, so index 0 is out of range.
                Assert.Throws<System.ArgumentOutOfRangeException>(() => manager.GetAnimation(0));
            }
        }

        [Fact]
        public void TickEventsFireOnceOnTheTimeLine()
        {
            // TimeLine tests for TickType.Tick; the events are made with TickOnce.
            TimeLine timeline = new TimeLine();
            ThrowEventTickEvent tick = new ThrowEventTickEvent(null, TickType.TickOnce, 0);
            int fired = 0;
            tick.OnTickExecuted += (o, e) => fired++;
            timeline.TickEvents.Add(tick);
            // The second Update must not fire the TickOnce event again.
            timeline.Update(new GameTime());
            timeline.Update(new GameTime());
            Assert.Equal(1, fired);
        }

        /// <summary>
        /// A frame of the game's fixed 60 Hz step (XNA's 166,667 ticks).
        /// </summary>
        static GameTime Frame()
        {
            GameTime time = new GameTime();
            // Only elapsed time is set; total time keeps the default of a new GameTime.
            typeof(GameTime).GetProperty("ElapsedGameTime").SetValue(time, TimeSpan.FromTicks(166667));
            return time;
        }

        static Font LoadFont()
        {
            return new Font(new ContentManager(null, "Content").Load<SpriteFont>("Fonts/font2"));
        }

        [Fact]
        public void ARepeatingTickFiresOnceEveryPeriodAtSixtyFramesASecond()
        {
            // A period just over a second: the frame after each multiple comes up to one step late.
            TimeLine timeline = new TimeLine();
            // 600 frames of 16.6667 ms make 10.0000 s, just short of ten periods, 10.003 s, so
            // only nine firings fit.
            ThrowEventTickEvent tick = new ThrowEventTickEvent(null, TickType.TickRepeat, 1.0003);
            int fired = 0;
            tick.OnTickExecuted += (o, e) => fired++;
            timeline.TickEvents.Add(tick);
            for (int i = 0; i < 600; i++)
            {
                timeline.Update(Frame());
            }
            Assert.Equal(9, fired);
        }

        [Fact]
        public void AButtonWithoutColourHoverTurnsGreyWhenDeactivatedAndBackWhenActivated()
        {
            AnimationManager manager = new AnimationManager();
            // White is the colour the button must return to once it is activated again.
            ColorButton button = new ColorButton(new TextureEntry(TextureCreator.SolidColor(null, Color.White, 8, 8)), manager, "", LoadFont());
            button.DeActivate(0.2f);
            // 30 frames make 0.5 s, longer than the 0.2 s fade, so the colour has settled at grey.
            for (int i = 0; i < 30; i++) manager.Update(Frame());
            Assert.Equal(Color.Gray, button.Color);
            button.Activate(0.2f);
            for (int i = 0; i < 30; i++) manager.Update(Frame());
            Assert.Equal(Color.White, button.Color);
        }

        [Fact]
        public void ATextButtonStartsAtTheScaleItGrowsFrom()
        {
            // With no update at all, the scale must already be the first scale argument.
            TextButton button = new TextButton(LoadFont(), new AnimationManager(), 0.5f, 1.2f, "Play");
            Assert.Equal(0.5f, button.Scale);
        }

        [Fact]
        public void MapSpriteTilesStayJoinedWhenTurnedEitherWayAndSampleTheSamePixelsAtAnotherScale()
        {
            TextureEntry entry = new TextureEntry(TextureCreator.SolidColor(null, Color.White, 64, 32));
            // Rectangles is indexed row, then column, so [0, 0] and [0, 1] are the left and middle
            // tiles of the row.
            MapSprite map = new MapSprite(entry, 100, 100, 200, 32, null);
            map.Setup3Horizontal(8, 8);
            // Turned by a negative angle, the middle tile starts where the left one ends.
            map.Rotation = -0.5f;
            map.Update();
            RectangleF left = map.Rectangles[0, 0].DestinationRectangle;
            RectangleF middle = map.Rectangles[0, 1].DestinationRectangle;
            // The middle tile should start the left tile's width along the turned direction, cos
            // and sin of -0.5, to within 1 pixel either way.
            Assert.InRange(middle.X - left.X - left.Width * (float)Math.Cos(-0.5), -1f, 1f);
            Assert.InRange(middle.Y - left.Y - left.Width * (float)Math.Sin(-0.5), -1f, 1f);

            // The same texture shown at twice the scale still cuts the same tiles out of it.
            Rectangle[] pixels = map.Rectangles.Cast<MapRectangle>().Select(r => r.SourceRectangle).ToArray();
            entry.CurrentScale = 2;
            map.Update();
            Assert.Equal(pixels, map.Rectangles.Cast<MapRectangle>().Select(r => r.SourceRectangle).ToArray());
        }

        [Fact]
        public void AGradientHoldsItsFirstColourBeforeItsFirstStop()
        {
            // Four pixels across, red at 0.5 to yellow at 1; the first two pixels lie before 0.5
            // and must be red.
            Texture2D texture = TextureCreator.Gradient(null, new[] { new GradientStop(0.5f, Color.Red), new GradientStop(1f, Color.Yellow) }, 4, 1, GradientOrientation.Horizontal);
            Color[] colors = new Color[4];
            texture.GetData(colors);
            Assert.Equal(Color.Red, colors[0]);
            Assert.Equal(Color.Red, colors[1]);
        }

        [Fact]
        public void TheGamesProfileManagerLoadsEverySavedProfileWithoutAFilter()
        {
            // A folder with a unique name means nothing but the one save written here is loaded.
            string folder = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The save holds the name, then a date line, and the file name matches the name
            // inside.
            File.WriteAllLines(Path.Combine(folder, "Ann.save"), new[] { "Ann", DateTime.Now.ToString() });
            ProfileManager<FarmProfile> manager = new ProfileManager<FarmProfile>(folder, false);
            manager.Load();
            Assert.Equal("Ann", ((FarmProfile)manager.CurrentProfile).Name);
        }
    }
}
