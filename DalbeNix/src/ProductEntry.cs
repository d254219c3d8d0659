using System;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One kind of product (and Money): its picture, sale price and the count held in the stage.
    /// </summary>
    public class ProductEntry : Counted
    {
        public string Name;
        public TextureEntry Texture;
        public int Price;
        public int Index;
        /// <summary>
        /// What makes this product, shown in the goal tooltip; null when nothing does.
        /// </summary>
        public Producer Producer;
        public int Count { get; set; }
        public ProductEntry(string name, TextureEntry texture, float price)
        {
            Name = name;
            Texture = texture;
            Price = (int)price;
        }
        public static explicit operator int(ProductEntry product)
        {
            return product.Index;
        }
    }
}
