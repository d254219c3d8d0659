/*
 * Holds two precomputed screen layouts, one for a 1280 by 1024 area and one for 960 by 768, and
 * tracks which of them is current. The static constructor fills High with fixed sizes and with
 * seeded random flower positions. It then builds Low mostly from values about three quarters of
 * High's, and by scaling High's flower and bush positions by 0.75. SetLayout switches the current
 * layout while remembering the last one, Update makes Previous match Current again, and both start
 * as High.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using SymeMex;

namespace DalbeNix
{
    public static class Layouts
    {
        public static List<FarmLayout> FarmLayouts = new List<FarmLayout>();
        public static FarmLayout Previous;
        public static FarmLayout Current;
        public static FarmLayout High;
        public static FarmLayout Low;

        /// <summary>
        /// Previous differs from Current only between a SetLayout call and the next Update. Passing
        /// the layout that is already current leaves the two equal.
        /// </summary>
        public static void SetLayout(FarmLayout layout)
        {
            Previous = Current;
            Current = layout;
        }

        static Layouts()
        {
            High = new FarmLayout();
            Low = new FarmLayout();

            // Coordinates are centred on the origin: for 1280 by 1024, l is -640, r is 640, t is
            // -512 and b is 512.
            int W = 1280;
            int H = 1024;
            int l = -W / 2;
            int t = -H / 2;
            int r = W / 2;
            int b = H / 2;

            High.Plants = new LineGridLayout(l + 100, t + 150, 112, 112, 10, 10);
            High.Factories = new LineGridLayout(l, b, 160, 180, 0, 0);

            High.AnimalsMenu = new MenuLayout(l - 40, t - 40, 100, 100, 40, 40, new MarginF(40, 40, 20, 20), new Margin(20));
            High.GoalsMenu = new MenuLayout(r + 40, t - 40, 60, 120, 40, 40, new MarginF(40, 40, 60, 60), new Margin(20));
            High.PlantsMenu = new MenuLayout(0, 0, 450, 100, 36, 36, new MarginF(17, 36), new Margin(17));
            High.FactoriesMenu = new MenuLayout(0, 0, 300, 100, 36, 36, new MarginF(25, 40), new Margin(25));

            High.FoodPosition = new Vector2(l + 720, t + 250);
            High.Pen = new RectangleF(-100, -150, 550, 400);

            High.Begin = 400;
            High.Completed = 300;
            High.Areas = new LineGridLayout(0, 0, 1200, H);

            High.StageBadge = new Vector2(60, 40);

            High.Selling = new LineGridLayout(l, t + 75, 460, 75);
            High.Sold = new LineGridLayout(r - 315, b - 183, 315, 50);

            High.Paper = 175;
            High.SellButton = 87;
            High.CancelButton = 88;

            High.Button = 60;
            High.MusicY = -5;
            High.NatureY = 55;
            High.EffectsY = 115;
            High.BarWidth = 300;
            High.BarHeight = 50;
            High.BarBorder = 20;

            High.Profiles = new MenuLayout(0, 0, 300, 100, 40, 40, new MarginF(40, 40, 40, 140), new Margin(20));
            High.ProfileButtonY = 50;

            High.StorageList = new LineGridLayout(0, 0, 90, 30);

            // Each flower set reseeds with 20, so the 30 and 60 draws repeat the first 15 and 30
            // positions. The smaller sets are therefore prefixes of the larger ones, and all three
            // use the same filter. Scales come from BaseGame.Random rather than r2, so they do not
            // follow the seed.
            System.Random r2 = new System.Random(20);
            for (int i = 0; i < 15; i++)
            {
                // Next excludes its upper bound, so X is drawn from -290 up to 619 and Y from -262
                // up to 341.
                Vector2 position = new Vector2(r2.Next(l + 350, r - 20), r2.Next(t + 250, b - 170));
                float scale = 0.7f + (float)(BaseGame.Random.NextDouble() * 0.3f);
                // Depth falls as Y grows: a Y of -262 gives 1 - 250/1024, about 0.756, and a Y of
                // 300 gives about 0.207. The i * 0.0000001 term keeps flowers with equal Y at
                // distinct depths.
                float depth = 1 - (position.Y + H / 2) / H + i * 0.0000001f;
                // Since X starts at -290, the test for X above -340 passes every time. Only Y
                // values from 312 up are dropped, so a set can end up with fewer entries than its
                // loop count.
                if (position.X > l + 300 && position.Y < b - 200)
                {
                    High.LessFlowers.Add(new SpriteInstance(position, scale, 0, depth));
                }
                
            }
            r2 = new System.Random(20);
            for (int i = 0; i < 30; i++)
            {
                Vector2 position = new Vector2(r2.Next(l + 350, r - 20), r2.Next(t + 250, b - 170));
                float scale = 0.7f + (float)(BaseGame.Random.NextDouble() * 0.3f);
                float depth = 1 - (position.Y + H / 2) / H + i * 0.0000001f;
                if (position.X > l + 300 && position.Y < b - 200)
                {
                    High.Flowers.Add(new SpriteInstance(position, scale, 0, depth));
                }
                
            }
            r2 = new System.Random(20);
            for (int i = 0; i < 60; i++)
            {
                Vector2 position = new Vector2(r2.Next(l + 350, r - 20), r2.Next(t + 250, b - 170));
                float scale = 0.7f + (float)(BaseGame.Random.NextDouble() * 0.3f);
                float depth = 1 - (position.Y + H / 2) / H + i * 0.0000001f;
                if (position.X > l + 300 && position.Y < b - 200)
                {
                    High.MoreFlowers.Add(new SpriteInstance(position, scale, 0, depth));
                }
                
            }

            // bushes
            High.Bushes.Add(new SpriteInstance(new Vector2(l, t + 270), 1));
            High.Bushes.Add(new SpriteInstance(new Vector2(l + 20, t + 570), 0.9f));
            High.Bushes.Add(new SpriteInstance(new Vector2(l - 10, t + 720), 0.97f));
            High.Bushes.Add(new SpriteInstance(new Vector2(r, t + 360), 0.9f));
            High.Bushes.Add(new SpriteInstance(new Vector2(r - 50, t + 660), 0.85f));
            High.Bushes.Add(new SpriteInstance(new Vector2(r - 10, t + 760), 1f));
            High.Bushes.Add(new SpriteInstance(new Vector2(400, t + 245), 1));
            // Bush depths follow the same rule as the flowers and are set once all bushes have
            // been added. For example, the bush at t + 720 (Y of 208) gets 1 - 720/1024, about
            // 0.297.
            for (int i = 0; i < High.Bushes.Count; i++)
            {
                SpriteInstance bush = High.Bushes[i];
                bush.Depth = 1 - (bush.Position.Y + H / 2) / H + i * 0.0000001f;
            }

            // LOW
            W = 960;
            H = 768;
            l = -W / 2;
            t = -H / 2;
            r = W / 2;
            b = H / 2;

            // Low values are mostly three quarters of High's, rounded (112 becomes 84 and 150
            // becomes 112), but the plant and factory menus keep the same 36 spacing as High.
            Low.Plants = new LineGridLayout(l + 75, t + 112, 84, 84, 7, 7);
            Low.Factories = new LineGridLayout(l, b, 120, 135, 0, 0);

            Low.AnimalsMenu = new MenuLayout(l - 30, t - 30, 75, 75, 30, 30, new MarginF(30, 30, 15, 15), new Margin(14));
            Low.GoalsMenu = new MenuLayout(r + 30, t - 30, 45, 90, 30, 30, new MarginF(30, 30, 45, 45), new Margin(14));
            Low.PlantsMenu = new MenuLayout(0, 0, 337, 75, 36, 36, new MarginF(17, 36), new Margin(17));
            Low.FactoriesMenu = new MenuLayout(0, 0, 225, 75, 36, 36, new MarginF(17, 36), new Margin(17));

            Low.FoodPosition = new Vector2(l + 540, t + 157);
            Low.Pen = new RectangleF(-75, -112, 412, 300);

            Low.Begin = 300;
            Low.Completed = 225;
            Low.Areas = new LineGridLayout(0, 0, 900, H);

            Low.StageBadge = new Vector2(45, 30);

            Low.Selling = new LineGridLayout(l, t + 37, 345, 37);
            Low.Sold = new LineGridLayout(r - 225, b - 137, 225, 37);

            Low.Paper = 121;
            Low.SellButton = 65;
            Low.CancelButton = 66;

            Low.Button = 45;
            Low.MusicY = -4;
            Low.NatureY = 41;
            Low.EffectsY = 86;
            Low.BarWidth = 225;
            Low.BarHeight = 37;
            Low.BarBorder = 15;

            Low.Profiles = new MenuLayout(0, 0, 225, 75, 30, 30, new MarginF(30, 30, 30, 105), new Margin(15));
            Low.ProfileButtonY = 37;

            Low.StorageList = new LineGridLayout(0, 0, 67, 22);

            // Low reuses High's flower and bush positions scaled by 0.75, the ratio of 960 to
            // 1280, instead of drawing new ones.
            for (int i = 0; i < High.LessFlowers.Count; i++)
            {
                SpriteInstance high = High.LessFlowers[i];
                SpriteInstance low = new SpriteInstance(high.Position, high.Scale);
                Low.LessFlowers.Add(low);
                low.Position *= .75f;
                // Depth uses the unscaled High Y plus 45 over the Low height of 768: a High Y of 0
                // gives 1 - 429/768, about 0.441.
                low.Depth = 1 - (high.Position.Y + 45 + H / 2) / H + i * 0.0000001f;
            }

            for (int i = 0; i < High.Flowers.Count; i++)
            {
                SpriteInstance high = High.Flowers[i];
                SpriteInstance low = new SpriteInstance(high.Position, high.Scale);
                Low.Flowers.Add(low);
                low.Position *= .75f;
                low.Depth = 1 - (high.Position.Y + 45 + H / 2) / H + i * 0.0000001f;
            }
            for (int i = 0; i < High.Bushes.Count; i++)
            {
                SpriteInstance high = High.Bushes[i];
                SpriteInstance low = new SpriteInstance(high.Position, high.Scale);
                Low.Bushes.Add(low);
                low.Position *= .75f;
                low.Depth = 1 - (high.Position.Y + 45 + H / 2) / H + i * 0.0000001f;
            }

            // Both start as High, so Previous and Current are equal until the first SetLayout.
            Current = High;
            Previous = High;
        }

        /// <summary>
        /// Once this is called, Previous and Current name the same layout until the next SetLayout.
        /// </summary>
        public static void Update()
        {
            Previous = Current;
        }
    }

    /// <summary>
    /// Holds one layout's values. The flower and bush lists are created empty with each instance
    /// and are filled by the Layouts static constructor.
    /// </summary>
    public class FarmLayout
    {
        public List<SpriteInstance> LessFlowers = new List<SpriteInstance>();
        public List<SpriteInstance> Flowers = new List<SpriteInstance>();
        public List<SpriteInstance> MoreFlowers = new List<SpriteInstance>();
        public List<SpriteInstance> Bushes = new List<SpriteInstance>();
        public LineGridLayout Plants;
        public LineGridLayout Factories;
        public MenuLayout AnimalsMenu;
        public MenuLayout GoalsMenu;
        public MenuLayout PlantsMenu;
        public MenuLayout FactoriesMenu;
        public Vector2 FoodPosition;
        public RectangleF Pen;
        /// <summary>
        /// Read by the Begin screen, whose background strip grows until it is this value plus 200
        /// wide.
        /// </summary>
        public int Begin;
        public int Completed;
        public LineGridLayout Areas;
        public Vector2 StageBadge;
        public LineGridLayout Selling;
        public LineGridLayout Sold;
        public int Paper;
        public int SellButton;
        public int CancelButton;
        public int Button;
        public int MusicY;
        public int NatureY;
        public int EffectsY;
        public int BarWidth;
        public int BarHeight;
        public int BarBorder;
        public MenuLayout Profiles;
        public int ProfileButtonY;
        public LineGridLayout StorageList;
    }
}
