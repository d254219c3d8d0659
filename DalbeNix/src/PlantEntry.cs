using System;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One level of a crop: seed price, the price of upgrading to this level, grow time and
    /// harvest.
    /// </summary>
    public class PlantEntry
    {
        public string Name;
        public TextureEntry Texture;
        public float GrowTime;
        public int LevelPrice;
        /// <summary>
        /// Conditions is the seed price, LevelConditions the upgrade price, both in Money.
        /// </summary>
        public ItemList<Counted> Conditions;
        public ItemList<Counted> LevelConditions;
        public ItemList<ProductEntry> Products;
        public Producer Producer;
        public PlantEntry(int level, string name, TextureEntry texture, ProductEntry product, int price, int levelprice, float grow, int productcount)
        {
            Name = name;
            Texture = texture;
            GrowTime = grow;
            LevelPrice = levelprice;
            Conditions = new ItemList<Counted>(Data.Money, price);
            LevelConditions = new ItemList<Counted>(Data.Money, levelprice);
            Products = new ItemList<ProductEntry>(product, productcount);
            Producer = new Producer(texture, name, product.Texture, product.Name);
            product.Producer = Producer;
        }
    }
}
