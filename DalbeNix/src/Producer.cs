using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// The tooltip picture of what a building, crop or animal makes: itself and its product in the
    /// upper row, the products it needs (AddProduct) in the lower row. Position is the right end of
    /// the lower row's top edge; Rectangle is that row.
    /// </summary>
    public class Producer
    {
        public TextureEntry Texture;
        public string Name;
        public TextureEntry ProductTexture;
        public string ProductName;
        public List<ProductEntry> Products = new List<ProductEntry>();
        public Vector2 Position;
        /// <summary>
        /// The side of one picture with its name.
        /// </summary>
        public int Cell = 80;
        public Producer(TextureEntry texture, string name, TextureEntry producttexture, string productname)
        {
            Texture = texture;
            Name = name;
            ProductTexture = producttexture;
            ProductName = productname;
        }
        public void AddProduct(ProductEntry product)
        {
            Products.Add(product);
        }
        public int FullWidth
        {
            get { return Math.Max(2, Products.Count) * Cell; }
        }
        public int FullHeight
        {
            get { return Products.Count > 0 ? Cell * 2 : Cell; }
        }
        public RectangleF Rectangle
        {
            get { return new RectangleF(Position.X - FullWidth, Position.Y, FullWidth, Cell); }
        }
        /// <summary>
        /// top is the middle of the upper row's top edge.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 top, float opacity)
        {
            Draw(spriteBatch, top, opacity, true, true, true);
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 top, float opacity, bool products, bool producer, bool product)
        {
            if (producer)
            {
                DrawCell(spriteBatch, Texture, Name, new Vector2(top.X - Cell, top.Y), opacity);
            }
            if (product)
            {
                DrawCell(spriteBatch, ProductTexture, ProductName, new Vector2(top.X, top.Y), opacity);
            }
            if (products)
            {
                RectangleF row = Rectangle;
                float x = row.X + (row.Width - Products.Count * Cell) / 2;
                for (int i = 0; i < Products.Count; i++)
                {
                    DrawCell(spriteBatch, Products[i].Texture, Products[i].Name, new Vector2(x + i * Cell, row.Y), opacity);
                }
            }
        }
        void DrawCell(SpriteBatch spriteBatch, TextureEntry texture, string name, Vector2 topleft, float opacity)
        {
            // The last frame: a crop grown, a building at work.
            Sprite sprite = new Sprite(texture);
            sprite.StepTo(sprite.CurrentAnimation.Frames.Length - 1);
            sprite.DrawInRectangleProportional(spriteBatch, new Rectangle((int)topleft.X + 14, (int)topleft.Y, Cell - 28, Cell - 28), false, opacity);
            Text.Draw(spriteBatch, BaseGame.Font, name, new Vector2(topleft.X + Cell / 2, topleft.Y + Cell - 28), CyraRen.By(Color.White, opacity), 0.6f, ImageOrigin.Up);
        }
    }
}
