/*
 * Places items in a fixed row-major grid and computes each cell's position from Position, cell
 * Dimensions and Spacing.
 */
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class GridCollection<T>
    {
        public int Width;
        public int Height;
        public int Limit;

        public T[] Items;

        public Vector2 Position;
        public Vector2 Dimensions;
        public float Spacing;

        public GridCollection(int width, int height, float spacing, Vector2 dimensions)
        {
            Width = width;
            Height = height;
            Spacing = spacing;
            Limit = width * height;
            Dimensions = dimensions;
            Items = new T[width * height];
        }

        public void SetItem(int x, int y, T item)
        {
            // Row-major: with Width 3, cell (1,2) is index 7.
            Items[x + (Width * y)] = item;
        }

        public Vector2 GetPosition(int i)
        {
            Vector2 p = new Vector2();
            // Column is i % Width and row is i / Width; with Width 3, index 4 is column 1, row 1,
            // offset one cell size plus one Spacing on each axis.
            p.X = Position.X + (i % Width) * Dimensions.X + ((i % Width) * Spacing);
            p.Y = Position.Y + (i / Width) * Dimensions.Y + ((i / Width) * Spacing);
            return p;
        }

        /// <summary>
        /// pos is passed by reference, so the caller's Vector2 receives the cell's position.
        /// </summary>
        public void SetPosition(int i, ref Vector2 pos)
        {
            // Unlike GetPosition, no Spacing is added between cells.
            pos.X = Position.X + (i % Width) * Dimensions.X;
            pos.Y = Position.Y + (i / Width) * Dimensions.Y;
        }
    }
}
