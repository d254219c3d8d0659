/*
 * A list of Listed items laid out in cells of Size, Distance apart. The first cell is anchored at
 * Position by the ImageOrigin; the rest follow in the list direction's first word, and every Limit
 * items a new line starts in its second word. Rectangle, Width and Height cover the cells in use
 * (OriginalWidth and OriginalHeight unscaled). Changing Position re-places the items; after Size,
 * Distance or Limit callers call UpdateRectangles. When selectable, a click on an item selects it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class LineGrid<T> : Scrolled where T : Listed
    {
        public List<T> Items = new List<T>();
        /// <summary>
        /// The item last clicked, or null after a click that hit no item or after DeselectAll.
        /// </summary>
        public T Selected;

        public int Limit;
        public Point Size = new Point();
        public Point Distance = new Point();

        public float Width { get; private set; }
        public float Height { get; private set; }
        public float OriginalWidth { get; private set; }
        public float OriginalHeight { get; private set; }

        public RectangleF Rectangle { get; set; }
        public Microsoft.Xna.Framework.Rectangle ScrollRectangle { get; set; }
        public bool Scrolling { get; set; }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; UpdateRectangles(); }
        }
        private Vector2 position;

        public float Opacity
        {
            get { return opacity; }
            set
            {
                opacity = value;
                foreach (T item in Items)
                    item.Opacity = value;
            }
        }
        private float opacity = 1f;

        private float scale = 1f;
        private bool selectable;
        private DoubleDirection direction;
        private ImageOrigin origintype;

        public LineGrid(bool selectable, ListDirection direction, int limit, ImageOrigin origintype, int width, int height, float x, float y, int distancex, int distancey)
        {
            this.selectable = selectable;
            this.direction = new DoubleDirection(direction);
            this.Limit = limit;
            this.origintype = origintype;
            this.Size = new Point(width, height);
            this.Distance = new Point(distancex, distancey);
            this.Position = new Vector2(x, y);
        }

        public LineGrid(bool selectable, ListDirection direction, int limit, ImageOrigin origintype, int width, int height, float x, float y)
            : this(selectable, direction, limit, origintype, width, height, x, y, 0, 0)
        { }

        public LineGrid(bool selectable, ListDirection direction, int limit, ImageOrigin origintype, int width, int height)
            : this(selectable, direction, limit, origintype, width, height, 0, 0)
        { }

        public void AddItem(T item)
        {
            item.Index = Items.Count;
            Items.Add(item);
            UpdateRectangles();
        }

        /// <summary>
        /// The new item takes index i and the cell that goes with it.
        /// </summary>
        public void SetItem(int i, T item)
        {
            Items[i] = item;
            item.Index = i;
            item.Rectangle = CellRectangle(i);
        }

        public void ExchangeItem(T olditem, T newitem)
        {
            SetItem(Items.IndexOf(olditem), newitem);
        }

        public void Layout(LineGridLayout layout)
        {
            position = layout.Position;
            Size = layout.Size;
            Distance = layout.Distance;
            UpdateRectangles();
        }

        /// <summary>
        /// Centres the grid on position and gives every item the opacity and scale; cells and
        /// distances shrink with the scale, as a Menu grows its list with the panel.
        /// </summary>
        public void SetAll(Vector2 position, float opacity, float scale)
        {
            this.scale = scale;
            Opacity = opacity;
            foreach (T item in Items)
                item.Scale = scale;
            this.position = Vector2.Zero;
            Measure();
            Position = new Vector2(position.X - Rectangle.Center.X, position.Y - Rectangle.Center.Y);
        }

        public void UpdateRectangles()
        {
            Measure();
            for (int i = 0; i < Items.Count; i++)
                Items[i].Rectangle = CellRectangle(i);
        }

        public void DeselectAll()
        {
            foreach (T item in Items)
            {
                if (item.Selected)
                {
                    item.Selected = false;
                    item.DeSelect();
                }
            }
            Selected = default(T);
        }

        public void DefocusAll()
        {
            foreach (T item in Items)
            {
                if (item.Focused)
                {
                    item.Focused = false;
                    item.DeFocus();
                }
            }
        }

        /// <summary>
        /// Focus and selection are settled before the items get their own input, so an item acting
        /// on the click already sees itself selected. A click another control captured selects
        /// nothing, and the grid captures none itself.
        /// </summary>
        public void HandleInput()
        {
            T hit = default(T);
            foreach (T item in Items)
            {
                bool over = item.Rectangle.Contains(BaseGame.MousePosition);
                if (over)
                    hit = item;
                if (over && !item.Focused)
                {
                    item.Focused = true;
                    item.Focus();
                }
                else if (!over && item.Focused)
                {
                    item.Focused = false;
                    item.DeFocus();
                }
            }
            if (selectable && BaseGame.LeftClick && !BaseGame.MouseCaptured && !ReferenceEquals(hit, Selected))
            {
                DeselectAll();
                if (hit != null)
                {
                    hit.Selected = true;
                    hit.Select();
                    Selected = hit;
                }
            }
            // Indexed loops, since an item may replace itself through SetItem meanwhile.
            for (int i = 0; i < Items.Count; i++)
                Items[i].HandleInput();
        }

        public void Update()
        {
            for (int i = 0; i < Items.Count; i++)
                Items[i].Update();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < Items.Count; i++)
                Items[i].Draw(spriteBatch);
        }

        /// <summary>
        /// The cells in use span min(count, Limit) along the first direction and one line per
        /// Limit items along the second; an empty grid has no size.
        /// </summary>
        private void Measure()
        {
            Vector2 far = Vector2.Zero;
            if (Items.Count > 0)
                far = Step(direction.BaseDirection) * (Math.Min(Items.Count, Limit) - 1) + Step(direction.AddedDirection) * ((Items.Count - 1) / Limit);
            OriginalWidth = Items.Count > 0 ? Math.Abs(far.X) + Size.X : 0;
            OriginalHeight = Items.Count > 0 ? Math.Abs(far.Y) + Size.Y : 0;
            Width = OriginalWidth * scale;
            Height = OriginalHeight * scale;
            Vector2 first = FirstCell();
            Rectangle = new RectangleF(first.X + Math.Min(0, far.X) * scale, first.Y + Math.Min(0, far.Y) * scale, Width, Height);
        }

        private RectangleF CellRectangle(int i)
        {
            Vector2 cell = FirstCell() + (Step(direction.BaseDirection) * (i % Limit) + Step(direction.AddedDirection) * (i / Limit)) * scale;
            return new RectangleF(cell.X, cell.Y, Size.X * scale, Size.Y * scale);
        }

        private Vector2 FirstCell()
        {
            Position origin = ImageOriginsCollection.GetOrigin(Size.X * scale, Size.Y * scale, origintype);
            return new Vector2(position.X - origin.X, position.Y - origin.Y);
        }

        /// <summary>
        /// One cell and its distance in the given direction, unscaled.
        /// </summary>
        private Vector2 Step(Direction d)
        {
            if (d == Direction.Left) return new Vector2(-(Size.X + Distance.X), 0);
            if (d == Direction.Right) return new Vector2(Size.X + Distance.X, 0);
            if (d == Direction.Up) return new Vector2(0, -(Size.Y + Distance.Y));
            return new Vector2(0, Size.Y + Distance.Y);
        }
    }
}
