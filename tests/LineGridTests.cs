/*
 * Exercises LineGrid placement, replacement and selection with plain BaseListed items. Grids come
 * from one helper, two items to a line in 10x10 cells; Layout then sets cell size, gap and anchor,
 * and UpdateRectangles or SetAll recompute positions. Clicks set BaseGame's static mouse fields
 * before HandleInput, so the click test restores them at its end.
 */
using Microsoft.Xna.Framework;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LineGrid's own rules: where items go, how they are replaced, and what a click selects.
    /// Input is driven through BaseGame's static mouse fields, which the grid reads.
    /// </summary>
    public class LineGridTests
    {
        /// <summary>
        /// Before any Layout, items sit in 10x10 cells with no gap: in DownRight order index 0 is
        /// at (0,0), 1 at (0,10) and 2 at (10,0).
        /// </summary>
        private static LineGrid<BaseListed> Grid(bool selectable, ListDirection direction, ImageOrigin origin, int count)
        {
            LineGrid<BaseListed> grid = new LineGrid<BaseListed>(selectable, direction, 2, origin, 10, 10);
            for (int i = 0; i < count; i++)
                grid.AddItem(new BaseListed());
            return grid;
        }

        /// <summary>
        /// Comparing the four values as one array shows every coordinate in a failure message.
        /// </summary>
        private static void AssertAt(RectangleF r, float x, float y, float w, float h)
        {
            Assert.Equal(new[] { x, y, w, h }, new[] { r.X, r.Y, r.Width, r.Height });
        }

        /// <summary>
        /// 40x20 cells 5 apart from (100, 200), two to a line: the first cell is anchored by the
        /// origin, the rest follow the first direction, and the third starts a new line.
        /// </summary>
        [Theory]
        [InlineData(ListDirection.DownRight, ImageOrigin.LeftDown, 100, 180, 100, 205, 145, 180, 100, 180, 100, 230)]
        [InlineData(ListDirection.RightUp, ImageOrigin.Center, 80, 190, 125, 190, 80, 165, 80, 165, 170, 190)]
        public void PlacesByDirectionLimitOriginAndDistance(ListDirection direction, ImageOrigin origin, float x0, float y0, float x1, float y1, float x2, float y2, float gx, float gy, float x3, float y3)
        {
            LineGrid<BaseListed> grid = Grid(false, direction, origin, 3);
            grid.Layout(new LineGridLayout(100, 200, 40, 20, 5, 5));

            AssertAt(grid.Items[0].Rectangle, x0, y0, 40, 20);
            AssertAt(grid.Items[1].Rectangle, x1, y1, 40, 20);
            AssertAt(grid.Items[2].Rectangle, x2, y2, 40, 20);
            AssertAt(grid.Rectangle, gx, gy, 85, 45);
            Assert.Equal(85, grid.OriginalWidth);

            // With a Limit of 3 the third item stays on the first line.
            grid.Limit = 3;
            // With three to a line the third cell follows the second by another step: 25 down to
            // 230, or for RightUp 45 right to 170.
            grid.UpdateRectangles();
            AssertAt(grid.Items[2].Rectangle, x3, y3, 40, 20);
        }

        [Fact]
        public void SetAllCentresScalesAndFadesTheItems()
        {
            LineGrid<BaseListed> grid = Grid(false, ListDirection.DownRight, ImageOrigin.LeftUp, 3);
            grid.Layout(new LineGridLayout(0, 0, 40, 20, 5, 5));
            // The 85x45 block halves to 42.5x22.5 centred on (300,100): 300-21.25 = 278.75 and
            // 100-11.25 = 88.75. Item 2, first at x 45, lands at 278.75+22.5 = 301.25 as 20x10.
            grid.SetAll(new Vector2(300, 100), 0.5f, 0.5f);

            AssertAt(grid.Rectangle, 278.75f, 88.75f, 42.5f, 22.5f);
            AssertAt(grid.Items[2].Rectangle, 301.25f, 88.75f, 20, 10);
            Assert.Equal(85, grid.OriginalWidth);
            Assert.All(grid.Items, i => Assert.Equal(new[] { 0.5f, 0.5f }, new[] { i.Opacity, i.Scale }));
        }

        [Fact]
        public void ExchangeAndSetItemKeepIndexAndPlace()
        {
            LineGrid<BaseListed> grid = Grid(false, ListDirection.DownRight, ImageOrigin.LeftUp, 3);
            BaseListed old = grid.Items[1];
            BaseListed plant = new BaseListed();
            BaseListed empty = new BaseListed();

            grid.ExchangeItem(old, plant);
            Assert.Same(plant, grid.Items[1]);
            Assert.Equal(1, plant.Index);
            AssertAt(plant.Rectangle, old.Rectangle.X, old.Rectangle.Y, 10, 10);

            // ExchangeItem works by item and SetItem by index; both leave the count at three, so
            // neither inserts.
            grid.SetItem(2, empty);
            Assert.Same(empty, grid.Items[2]);
            Assert.Equal(2, empty.Index);
            AssertAt(empty.Rectangle, 10, 0, 10, 10);
            Assert.Equal(3, grid.Items.Count);
        }

        [Fact]
        public void ClickSelectsTheItemUnderTheMouseOrNothing()
        {
            // Cells: 0 at (0, 0), 1 at (0, 10), 2 at (10, 0).
            LineGrid<BaseListed> grid = Grid(true, ListDirection.DownRight, ImageOrigin.LeftUp, 3);
            BaseListed a = grid.Items[0], b = grid.Items[1], c = grid.Items[2];
            try
            {
                // (15,5) falls in cell 2, which spans x 10 to 20 and y 0 to 10.
                Click(grid, 15, 5, false);
                Assert.Same(c, grid.Selected);
                Assert.True(c.Selected && c.Focused);

                // Selecting a second item clears the first one's selection and focus, so at most
                // one item is selected.
                Click(grid, 5, 5, false);
                Assert.Same(a, grid.Selected);
                Assert.False(c.Selected || c.Focused);

                // A click another control captured changes no selection; focus still follows.
                Click(grid, 5, 15, true);
                Assert.Same(a, grid.Selected);
                Assert.True(b.Focused && !b.Selected && a.Selected);

                Click(grid, 50, 50, false);
                Assert.Null(grid.Selected);
                Assert.False(a.Selected || b.Focused);

                Click(grid, 5, 5, false);
                grid.DeselectAll();
                grid.DefocusAll();
                Assert.Null(grid.Selected);
                Assert.False(a.Selected || a.Focused);

                // A grid built with selectable false takes the click but selects nothing.
                LineGrid<BaseListed> plain = Grid(false, ListDirection.DownRight, ImageOrigin.LeftUp, 1);
                Click(plain, 5, 5, false);
                Assert.Null(plain.Selected);
                Assert.False(plain.Items[0].Selected);
            }
            finally
            {
                // These fields are static, so a failed assertion would otherwise leave a click
                // pending for later tests.
                BaseGame.LeftClick = false;
                BaseGame.MouseCaptured = false;
            }
        }

        private static void Click(LineGrid<BaseListed> grid, float x, float y, bool captured)
        {
            BaseGame.MousePosition = new Vector2(x, y);
            BaseGame.LeftClick = true;
            BaseGame.MouseCaptured = captured;
            grid.HandleInput();
        }
    }
}
