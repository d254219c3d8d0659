using System;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One level of the storage: how many products it holds and its price.
    /// </summary>
    public class StorageEntry
    {
        public string Name;
        public TextureEntry Texture;
        public int Space;
        public ItemList<Counted> Conditions;
        public StorageEntry(int level, string name, TextureEntry texture, int space, int price)
        {
            Name = name;
            Texture = texture;
            Space = space;
            Conditions = new ItemList<Counted>(Data.Money, price);
        }
    }
}
