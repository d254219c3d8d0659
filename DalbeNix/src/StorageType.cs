using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// The storage building with its levels. Index 99 tells it apart from the factories in a
    /// stage's starting slots.
    /// </summary>
    public class StorageType : Leveled<StorageEntry>
    {
        public int Index;
        /// <summary>
        /// The space of all storage buildings on the stage together; the stage sets it each frame
        /// and refuses products once the stored total reaches it.
        /// </summary>
        public int Capacity;
        /// <summary>
        /// The stored products, shown in the storage tooltip.
        /// </summary>
        public StorageList Items = new StorageList();
        public StorageType(int level, string name, TextureEntry texture, int space, int price)
        {
            AddLevel(new StorageEntry(level, name, texture, space, price));
        }
        public StartingFactory L2
        {
            get { return new StartingFactory(Index, 2); }
        }
        public StartingFactory L3
        {
            get { return new StartingFactory(Index, 3); }
        }
        public static implicit operator StartingFactory(StorageType storage)
        {
            return new StartingFactory(storage.Index);
        }
    }
    /// <summary>
    /// A LineGrid of the products in store, rows of up to four; Update refills it from the counts.
    /// </summary>
    public class StorageList : LineGrid<StoredProduct>
    {
        List<StoredProduct> all = new List<StoredProduct>();
        public StorageList() : base(false, ListDirection.RightDown, 4, ImageOrigin.Left, 90, 30)
        {
            foreach (ProductEntry product in Data.Products)
            {
                if (product != Data.Grass)
                {
                    all.Add(new StoredProduct(product));
                }
            }
        }
        public new void Update()
        {
            Items.Clear();
            foreach (StoredProduct item in all)
            {
                if (item.Product.Count > 0)
                {
                    AddItem(item);
                }
            }
            base.Update();
        }
    }
    /// <summary>
    /// One product in store: its picture and how many there are.
    /// </summary>
    public class StoredProduct : LayoutBoxListed
    {
        public ProductEntry Product;
        Sprite sprite;
        public StoredProduct(ProductEntry product)
        {
            Product = product;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (sprite == null)
            {
                sprite = new Sprite(Product.Texture);
            }
            sprite.DrawInRectangleProportional(spriteBatch, new Rectangle((int)Rectangle.X, (int)Rectangle.Y, (int)Rectangle.Height, (int)Rectangle.Height));
            Text.Draw(spriteBatch, BaseGame.Font, " x " + Product.Count, new Vector2(Rectangle.X + Rectangle.Height, Rectangle.Center.Y), Color.White, 0.8f, ImageOrigin.Left);
        }
    }
}
