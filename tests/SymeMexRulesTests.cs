using Microsoft.Xna.Framework;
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
            Position held = origins.Get(ImageOrigin.BottomRight);
            origins.Set(40, 60);
            Vector2 origin = held;
            Assert.Equal(new Vector2(40, 60), origin);
        }

        [Fact]
        public void TheGamesAnchorNamesPickTheirAnchors()
        {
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
                AnimationManager manager = new AnimationManager();
                MultipleSprite sprites = new MultipleSprite(1, manager);
                sprites.State = state;
                manager.Update(new GameTime());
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
            timeline.Update(new GameTime());
            timeline.Update(new GameTime());
            Assert.Equal(1, fired);
        }
    }
}
