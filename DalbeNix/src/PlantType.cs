using System;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// A crop with its levels; the constructor's values make level 1.
    /// </summary>
    public class PlantType : Leveled<PlantEntry>
    {
        public int Index;
        public PlantType(int level, string name, TextureEntry texture, ProductEntry product, int price, int levelprice, float grow, int productcount)
        {
            AddLevel(new PlantEntry(level, name, texture, product, price, levelprice, grow, productcount));
        }
        public static explicit operator int(PlantType plant)
        {
            return plant.Index;
        }
    }
}
