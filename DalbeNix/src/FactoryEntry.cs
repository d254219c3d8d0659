using System;
using System.Collections.Generic;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One level of a factory: its pictures, the frames a run takes, its price and its recipe.
    /// </summary>
    public class FactoryEntry
    {
        public string Name;
        /// <summary>
        /// The working picture (textures[0]) and the still one (textures[1]).
        /// </summary>
        public TextureEntry Texture;
        public TextureEntry TextureStill;
        public float ProductionTime;
        /// <summary>
        /// The price of building at this level, or of upgrading to it, in Money.
        /// </summary>
        public ItemList<Counted> Conditions;
        /// <summary>
        /// A run takes ProductsNeeded from the store and gives Products when it ends; Data.SetProducts
        /// fills both and the Producer.
        /// </summary>
        public ItemList<ProductEntry> ProductsNeeded = new ItemList<ProductEntry>();
        public ItemList<ProductEntry> Products = new ItemList<ProductEntry>();
        public Producer Producer;
        public FactoryEntry(int level, string name, List<TextureEntry> textures, int price, float time, int qualitytime)
        {
            Name = name;
            Texture = textures[0];
            TextureStill = textures[1];
            ProductionTime = time;
            Conditions = new ItemList<Counted>(Data.Money, price);
        }
    }
}
