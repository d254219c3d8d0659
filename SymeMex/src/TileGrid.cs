/*
 * Places tiles on a regular grid and keeps each tile's X, Y and Rectangle matched to its cell. The
 * rectangle of cell (x, y) starts at Position + (Size + Distance) × (x, y) and has the tile Size,
 * a formula repeated in UpdateRectangle, UpdateRectangles and Swap. Set and Swap refresh the cells
 * they touch; after the public geometry fields change, UpdateRectangles re-derives all of them.
 * Update, Draw and TileAt read every cell, so each needs a tile first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
    public class TileGrid
    {
        /// <summary>
        /// Indexed [column, row].
        /// </summary>
        private Tile[,] Tiles;
        public Point Position = new Point();
        public Point Size = new Point();
        /// <summary>
        /// Gap between neighbouring tiles. Position (10, 20), Size 32 × 32 and Distance (4, 4) put
        /// cell (2, 1) at (82, 56).
        /// </summary>
        public Point Distance = new Point();
        public Point Number = new Point();

        /// <summary>
        /// TileAt returns this when no tile contains the point.
        /// </summary>
        private Point MaxPoint = new Point(int.MaxValue, int.MaxValue);

        public TileGrid(int xnumber, int ynumber, int xsize, int ysize, int xposition, int yposition, int xdistance, int ydistance)
        {
            this.Position = new Point(xposition, yposition);
            this.Size = new Point(xsize, ysize);
            this.Distance = new Point(xdistance, ydistance);
            this.Number = new Point(xnumber, ynumber);

            Tiles = new Tile[xnumber, ynumber];

        }

        /// <summary>
        /// The shorter constructors default the trailing geometry arguments to 0.
        /// </summary>
        public TileGrid(int xnumber, int ynumber, int xsize, int ysize, int xposition, int yposition, int xdistance)
            : this(xnumber, ynumber, xsize, ysize, xposition, yposition, xdistance, 0)
        { }

        public TileGrid(int xnumber, int ynumber, int xsize, int ysize, int xposition, int yposition)
            : this(xnumber, ynumber, xsize, ysize, xposition, yposition, 0)
        { }

        public TileGrid(int xnumber, int ynumber, int xsize, int ysize, int xposition)
            : this(xnumber, ynumber, xsize, ysize, xposition, 0)
        { }

        public TileGrid(int xnumber, int ynumber, int xsize, int ysize)
            : this(xnumber, ynumber, xsize, ysize, 0)
        { }

        public Tile Get(int x, int y)
        {
            return Tiles[x, y];
        }

        /// <summary>
        /// Writing the cell coordinates and rectangle here means a tile placed by Set needs no
        /// further update.
        /// </summary>
        public void Set(int x, int y, Tile tile)
        {
            Tiles[x, y] = tile;
            tile.X = x;
            tile.Y = y;
            UpdateRectangle(x, y);
        }

        /// <summary>
        /// Copies geometry and tile references only: both grids hold the same Tile objects, so Swap
        /// on either grid rewrites X, Y and Rectangle of tiles the other still holds.
        /// </summary>
        public TileGrid Clone()
        {
            TileGrid clone = new TileGrid(this.Number.X, this.Number.Y, this.Size.X, this.Size.Y, this.Position.X, this.Position.Y, this.Distance.X, this.Distance.Y);
            for (int y = 0; y < this.Number.Y; y++)
                for (int x = 0; x < this.Number.X; x++)
                {
                    clone.Tiles[x, y] = Tiles[x, y];
                }
            return clone;
        }

        /// <summary>
        /// Scans row by row and returns the first cell, EmptyTile skipped, whose rectangle contains
        /// the point; gaps and points outside the grid yield MaxPoint.
        /// </summary>
        public Point TileAt(Point point)
        {
            for (int y = 0; y < Number.Y; y++)
                for (int x = 0; x < Number.X; x++)
                {
                    if (!(Tiles[x, y] is EmptyTile))
                        if (Tiles[x, y].Rectangle.Contains(point))
                            return new Point(x, y);
                }
            return MaxPoint;
        }

        /// <summary>
        /// Each tile takes the coordinates and on-screen rectangle of its new cell; swapping a cell
        /// with itself changes nothing.
        /// </summary>
        public void Swap(int x1, int y1, int x2, int y2)
        {
            Tile temp = Tiles[x1, y1];
            Tiles[x1, y1] = Tiles[x2, y2];
            Tiles[x2, y2] = temp;

            Tiles[x1, y1].X = x1;
            Tiles[x1, y1].Y = y1;

            Tiles[x2, y2].X = x2;
            Tiles[x2, y2].Y = y2;

            Tiles[x1, y1].Rectangle = new Rectangle(Position.X + (Size.X + Distance.X) * x1, Position.Y + (Size.Y + Distance.Y) * y1, Size.X, Size.Y);
            Tiles[x2, y2].Rectangle = new Rectangle(Position.X + (Size.X + Distance.X) * x2, Position.Y + (Size.Y + Distance.Y) * y2, Size.X, Size.Y);
        }

        public void Update()
        {
            for (int j = 0; j < Number.X; j++)
            {
                for (int k = 0; k < Number.Y; k++)
                {
                    Tiles[j, k].Update();
                }
            }
        }

        public void UpdateRectangle(int x, int y)
        {
            Tiles[x, y].Rectangle = new Rectangle(Position.X + (Size.X + Distance.X) * x, Position.Y + (Size.Y + Distance.Y) * y, Size.X, Size.Y);
        }

        /// <summary>
        /// Needed after Position, Size or Distance change, since each tile keeps its own Rectangle.
        /// </summary>
        public void UpdateRectangles()
        {
            for (int j = 0; j < Number.X; j++)
            {
                for (int k = 0; k < Number.Y; k++)
                {
                    Tiles[j, k].Rectangle = new Rectangle(Position.X + (Size.X + Distance.X) * j, Position.Y + (Size.Y + Distance.Y) * k, Size.X, Size.Y);
                }
            }
        }

        /// <summary>
        /// Draws column by column (x outer), the same order Update uses.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < Number.X; j++)
            {
                for (int k = 0; k < Number.Y; k++)
                {
                    Tiles[j, k].Draw(spriteBatch);
                }
            }
        }
    }
}
