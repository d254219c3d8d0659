using System;
using System.Collections.Generic;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One kind of animal: its poses, pace, appetite, what it yields and what it costs.
    /// </summary>
    public class AnimalEntry : Counted
    {
        public string Name;
        public List<TextureEntry> Textures;
        public float Speed;
        public float RunSpeed;
        public float HungerTime;
        /// <summary>
        /// Grass eaten at one meal, and the eaten grass that makes one batch of Products.
        /// </summary>
        public int Food;
        public int ProductionFood;
        public int Index;
        public ItemList<Counted> Conditions;
        public ItemList<ProductEntry> Products;
        public Producer Producer;
        public int Count { get; set; }
        public AnimalEntry(string name, List<TextureEntry> textures, float speed, float run, ProductEntry product, int price, float hungry, int food, int produceatfood)
        {
            Name = name;
            Textures = textures;
            Speed = speed;
            RunSpeed = run;
            HungerTime = hungry;
            Food = food;
            ProductionFood = produceatfood;
            Conditions = new ItemList<Counted>(Data.Money, price);
            Products = new ItemList<ProductEntry>(product, 1);
            // Texture 3 is the side view the buttons and goals show.
            Producer = new Producer(textures[3], name, product.Texture, product.Name);
            product.Producer = Producer;
        }
        public static explicit operator int(AnimalEntry animal)
        {
            return animal.Index;
        }
    }
}
