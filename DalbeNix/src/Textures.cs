/*
 * Creates one TextureCollection, then fills the static fields of the nested classes (grouped by
 * screen or object kind) with the entries it registers. Every helper (Add, Facings, Factory,
 * Plant) ends in Base.AddTexture with a "Textures/" prefix, so Base has to be assigned before the
 * first helper runs, which is why Init creates it first. Facings and Factory build lists from
 * several Add calls. Plant also attaches the crop animations and turns on padding. The fields stay
 * null until Init runs, and each one is assigned exactly once per Init call.
 */
using System.Collections.Generic;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// Every texture the game draws, held in Base. Init must run after BaseGame.Init, since Base
    /// needs BaseGame.Game, and before anything reads an entry; Base.LoadAll then loads them all at
    /// Base.Level. Each entry has one definition, which Load uses at every level.
    /// </summary>
    public static class Textures
    {
        /// <summary>
        /// Null until Init assigns it; every helper below writes into it. A second Init call would
        /// build a fresh collection and point every field at new entries.
        /// </summary>
        public static TextureCollection Base;

        /// <summary>
        /// Six facings each, indexed as Animal.cs, Gatherer.cs and Butterfly.cs turn them.
        /// </summary>
        public static class Animals
        {
            /// <summary>
            /// One entry per facing; each animal here gets six from Facings. Hedgehog sheets hold
            /// eight poses, the others four.
            /// </summary>
            public static List<TextureEntry> Chick, Cow, Sheep, Hedgehog;
        }

        /// <summary>
        /// Each maker is the working animation and the still picture, in the order FactoryEntry
        /// reads them.
        /// </summary>
        public static class Factories
        {
            /// <summary>
            /// Index 0 is the working sheet, four poses of 150x170; index 1 is the still picture,
            /// loaded as a whole image.
            /// </summary>
            public static List<TextureEntry> Mill, Oven, PastaMaker, OilMaker, Spinning, TortillaMaker, Weaving, FluteMaker,
                KiteMaker, Sewing, SugarMaker, LampMaker, ButterMaker, CornCobMaker, IcecreamMaker, PopCornMaker, JamMaker,
                TartMaker, SyrupMaker, MilkshakeMaker, CakeMaker;
            /// <summary>
            /// All whole images except Storage, which is a four-pose sheet sized like the
            /// factories' working sheets.
            /// </summary>
            public static TextureEntry FactoryBase, Storage, UpgradeButton1, UpgradeButton2, DeleteButton1, DeleteButton2;
        }

        public static class MainMenu
        {
            public static TextureEntry Sky, Sun, Ray, Cloud, RoundGrass, Options, YesButton1, NoButton1,
                AddProfileButton1, AddProfileButton2, DeleteProfileButton1, DeleteProfileButton2;
        }

        public static class Map
        {
            public static TextureEntry Area1, Area2, Area3, Area4, Area5, Area6, Area7, Area8, Back1, Back2, MapButton, Star, Completed;
        }

        public static class Pause
        {
            public static TextureEntry Back, Bar, BarBack, Tick;
        }

        public static class Plants
        {
            /// <summary>
            /// The first six are crop sheets built by Plant, with animations and padding; Dirt,
            /// Bloom and Water are whole images.
            /// </summary>
            public static TextureEntry Grass, Wheat, Corn, Bamboo, SugarBeet, Strawberry, Dirt, Bloom, Water;
        }

        public static class Products
        {
            /// <summary>
            /// All whole images with no poses.
            /// </summary>
            public static TextureEntry Money, Grass, Egg, Wheat, Flour, Bread, Pasta, Corn, Oil, Tortilla, Wool, Yarn, Fabric, Clothes,
                Bamboo, Flute, Kite, Lamp, SugarBeet, Sugar, Milk, Butter, CornCob, Icecream, Popcorn, Strawberry, Jam, Tart, Syrup,
                Milkshake, Cake;
        }

        public static class Selling
        {
            public static TextureEntry Wood, Paper, Shadow, SellButton1, SellButton2, CancelButton1, CancelButton2,
                SellOneButton1, SellOneButton2, SellAllButton1, SellAllButton2;
        }

        public static class Stage
        {
            public static TextureEntry UI, Animal, Level, Gatherer, Highlight, Food, Begin, Completed, CompletedStar, Ray,
                TutorialBack, TutorialShow,
                SummerBackground, SummerBackgroundWide, SummerBush, SummerFlower1, SummerFlower2, SummerFlower3,
                AutumnBackground, AutumnBackgroundWide, AutumnBush, AutumnFlower1, AutumnFlower2, AutumnFlower3,
                WinterBackground, WinterBackgroundWide, WinterBush, WinterFlower1, WinterFlower2, WinterFlower3,
                SpringBackground, SpringBackgroundWide, SpringBush, SpringFlower1, SpringFlower2, SpringFlower3;
            /// <summary>
            /// Five facings each, one fewer than the animals.
            /// </summary>
            public static List<TextureEntry> Butterfly1, Butterfly2, Butterfly3;
        }

        public static void Init()
        {
            // Created first because every Add call below registers into it.
            Base = new TextureCollection();

            // Arguments are the folder, the facing count, the pose width and height, and the pose
            // count; Chick makes "Textures/Animals/Chick/0" through "/5", each with four 60x60
            // poses.
            Animals.Chick = Facings("Animals/Chick", 6, 60, 60, 4);
            Animals.Sheep = Facings("Animals/Sheep", 6, 110, 90, 4);
            Animals.Cow = Facings("Animals/Cow", 6, 140, 110, 4);
            // Eight poses per facing, unlike the other animals' four, so the extra animations
            // below have poses 4-7 to use.
            Animals.Hedgehog = Facings("Animals/Hedgehog", 6, 70, 50, 8);
            // Gatherer.cs plays animation 2 while walking and 4 while gathering: poses 0-3 walk and
            // 4-7 gather, with 1 and 3 repeating them.
            foreach (TextureEntry entry in Animals.Hedgehog)
            {
                // The loop variable only chooses the start: i = 1 and 2 start at pose 0, i = 3 and
                // 4 start at pose 4, so four four-pose animations are added in that order.
                for (int i = 1; i < 5; i++)
                {
                    entry.AddAnimation(SpriteAnimations.CountAnimation(4, i < 3 ? 0 : 4));
                }
            }

            // Each name becomes the folder Factories/<name>, holding Working and Still images.
            Factories.Mill = Factory("Mill");
            Factories.Oven = Factory("Oven");
            Factories.PastaMaker = Factory("PastaMaker");
            Factories.OilMaker = Factory("OilMaker");
            Factories.Spinning = Factory("Spinning");
            Factories.TortillaMaker = Factory("TortillaMaker");
            Factories.Weaving = Factory("Weaving");
            Factories.FluteMaker = Factory("FluteMaker");
            Factories.KiteMaker = Factory("KiteMaker");
            Factories.Sewing = Factory("Sewing");
            Factories.SugarMaker = Factory("SugarMaker");
            Factories.LampMaker = Factory("LampMaker");
            Factories.ButterMaker = Factory("ButterMaker");
            Factories.CornCobMaker = Factory("CornCobMaker");
            Factories.IcecreamMaker = Factory("IcecreamMaker");
            Factories.PopCornMaker = Factory("PopCornMaker");
            Factories.JamMaker = Factory("JamMaker");
            Factories.TartMaker = Factory("TartMaker");
            Factories.SyrupMaker = Factory("SyrupMaker");
            Factories.MilkshakeMaker = Factory("MilkshakeMaker");
            Factories.CakeMaker = Factory("CakeMaker");
            Factories.FactoryBase = Add("Factories/FactoryBase");
            // Storage uses the same 150x170 four-pose layout as a factory's working sheet, but as
            // a single entry rather than a list.
            Factories.Storage = Add("Factories/Storage", 150, 170, 4);
            Factories.UpgradeButton1 = Add("Factories/UpgradeButton1");
            Factories.UpgradeButton2 = Add("Factories/UpgradeButton2");
            Factories.DeleteButton1 = Add("Factories/DeleteButton1");
            Factories.DeleteButton2 = Add("Factories/DeleteButton2");

            MainMenu.Sky = Add("MainMenu/Sky");
            MainMenu.Sun = Add("MainMenu/Sun");
            MainMenu.Ray = Add("MainMenu/Ray");
            MainMenu.Cloud = Add("MainMenu/Cloud");
            MainMenu.RoundGrass = Add("MainMenu/RoundGrass");
            MainMenu.Options = Add("MainMenu/Options");
            MainMenu.YesButton1 = Add("MainMenu/YesButton1");
            MainMenu.NoButton1 = Add("MainMenu/NoButton1");
            MainMenu.AddProfileButton1 = Add("MainMenu/AddProfileButton1");
            MainMenu.AddProfileButton2 = Add("MainMenu/AddProfileButton2");
            MainMenu.DeleteProfileButton1 = Add("MainMenu/DeleteProfileButton1");
            MainMenu.DeleteProfileButton2 = Add("MainMenu/DeleteProfileButton2");

            Map.Area1 = Add("Map/Area1");
            Map.Area2 = Add("Map/Area2");
            Map.Area3 = Add("Map/Area3");
            Map.Area4 = Add("Map/Area4");
            Map.Area5 = Add("Map/Area5");
            Map.Area6 = Add("Map/Area6");
            Map.Area7 = Add("Map/Area7");
            Map.Area8 = Add("Map/Area8");
            Map.Back1 = Add("Map/Back1");
            Map.Back2 = Add("Map/Back2");
            Map.MapButton = Add("Map/MapButton");
            Map.Star = Add("Map/Star");
            Map.Completed = Add("Map/Completed");

            Pause.Back = Add("Pause/Back");
            Pause.Bar = Add("Pause/Bar");
            Pause.BarBack = Add("Pause/BarBack");
            Pause.Tick = Add("Pause/Tick");

            // Each crop loads "Textures/Plants/<name>" as a ten-pose sheet and gets the animations
            // Plant adds.
            Plants.Grass = Plant("Grass");
            Plants.Wheat = Plant("Wheat");
            Plants.Corn = Plant("Corn");
            Plants.Bamboo = Plant("Bamboo");
            Plants.SugarBeet = Plant("SugarBeet");
            Plants.Strawberry = Plant("Strawberry");
            Plants.Dirt = Add("Plants/Dirt");
            Plants.Bloom = Add("Plants/Bloom");
            Plants.Water = Add("Plants/Water");

            Products.Money = Add("Products/Money");
            Products.Grass = Add("Products/Grass");
            Products.Egg = Add("Products/Egg");
            Products.Wheat = Add("Products/Wheat");
            Products.Flour = Add("Products/Flour");
            Products.Bread = Add("Products/Bread");
            Products.Pasta = Add("Products/Pasta");
            Products.Corn = Add("Products/Corn");
            Products.Oil = Add("Products/Oil");
            Products.Tortilla = Add("Products/Tortilla");
            Products.Wool = Add("Products/Wool");
            Products.Yarn = Add("Products/Yarn");
            Products.Fabric = Add("Products/Fabric");
            Products.Clothes = Add("Products/Clothes");
            Products.Bamboo = Add("Products/Bamboo");
            Products.Flute = Add("Products/Flute");
            Products.Kite = Add("Products/Kite");
            Products.Lamp = Add("Products/Lamp");
            Products.SugarBeet = Add("Products/SugarBeet");
            Products.Sugar = Add("Products/Sugar");
            Products.Milk = Add("Products/Milk");
            Products.Butter = Add("Products/Butter");
            Products.CornCob = Add("Products/CornCob");
            Products.Icecream = Add("Products/Icecream");
            Products.Popcorn = Add("Products/Popcorn");
            Products.Strawberry = Add("Products/Strawberry");
            Products.Jam = Add("Products/Jam");
            Products.Tart = Add("Products/Tart");
            Products.Syrup = Add("Products/Syrup");
            Products.Milkshake = Add("Products/Milkshake");
            Products.Cake = Add("Products/Cake");

            Selling.Wood = Add("Selling/Wood");
            Selling.Paper = Add("Selling/Paper");
            Selling.Shadow = Add("Selling/Shadow");
            Selling.SellButton1 = Add("Selling/SellButton1");
            Selling.SellButton2 = Add("Selling/SellButton2");
            Selling.CancelButton1 = Add("Selling/CancelButton1");
            Selling.CancelButton2 = Add("Selling/CancelButton2");
            Selling.SellOneButton1 = Add("Selling/SellOneButton1");
            Selling.SellOneButton2 = Add("Selling/SellOneButton2");
            Selling.SellAllButton1 = Add("Selling/SellAllButton1");
            Selling.SellAllButton2 = Add("Selling/SellAllButton2");

            Stage.UI = Add("Stage/UI");
            Stage.Animal = Add("Stage/Animal");
            Stage.Level = Add("Stage/Level");
            Stage.Gatherer = Add("Stage/Gatherer");
            Stage.Highlight = Add("Stage/Highlight");
            // One pose per grass level, stepped by Stage.cs from 0 (empty) to 19 (95 or more).
            Stage.Food = Add("Stage/Food", 240, 120, 20);
            Stage.Begin = Add("Stage/Begin");
            Stage.Completed = Add("Stage/Completed");
            Stage.CompletedStar = Add("Stage/CompletedStar");
            Stage.Ray = Add("Stage/Ray");
            Stage.TutorialBack = Add("Stage/TutorialBack");
            Stage.TutorialShow = Add("Stage/TutorialShow");
            // The flowers and bushes sway by stepping through their poses; all flowers share
            // Flowers1's pose count (MainMenu.cs, Stage.cs).
            Stage.SummerBackground = Add("Stage/SummerBackground");
            Stage.SummerBackgroundWide = Add("Stage/SummerBackgroundWide");
            // Bush poses are 200x150 and flower poses 60x80; every season uses the same eight-pose
            // count, so a season swap needs no other change.
            Stage.SummerBush = Add("Stage/SummerBush", 200, 150, 8);
            Stage.SummerFlower1 = Add("Stage/SummerFlower1", 60, 80, 8);
            Stage.SummerFlower2 = Add("Stage/SummerFlower2", 60, 80, 8);
            Stage.SummerFlower3 = Add("Stage/SummerFlower3", 60, 80, 8);
            Stage.AutumnBackground = Add("Stage/AutumnBackground");
            Stage.AutumnBackgroundWide = Add("Stage/AutumnBackgroundWide");
            Stage.AutumnBush = Add("Stage/AutumnBush", 200, 150, 8);
            Stage.AutumnFlower1 = Add("Stage/AutumnFlower1", 60, 80, 8);
            Stage.AutumnFlower2 = Add("Stage/AutumnFlower2", 60, 80, 8);
            Stage.AutumnFlower3 = Add("Stage/AutumnFlower3", 60, 80, 8);
            Stage.WinterBackground = Add("Stage/WinterBackground");
            Stage.WinterBackgroundWide = Add("Stage/WinterBackgroundWide");
            Stage.WinterBush = Add("Stage/WinterBush", 200, 150, 8);
            Stage.WinterFlower1 = Add("Stage/WinterFlower1", 60, 80, 8);
            Stage.WinterFlower2 = Add("Stage/WinterFlower2", 60, 80, 8);
            Stage.WinterFlower3 = Add("Stage/WinterFlower3", 60, 80, 8);
            Stage.SpringBackground = Add("Stage/SpringBackground");
            Stage.SpringBackgroundWide = Add("Stage/SpringBackgroundWide");
            Stage.SpringBush = Add("Stage/SpringBush", 200, 150, 8);
            Stage.SpringFlower1 = Add("Stage/SpringFlower1", 60, 80, 8);
            Stage.SpringFlower2 = Add("Stage/SpringFlower2", 60, 80, 8);
            Stage.SpringFlower3 = Add("Stage/SpringFlower3", 60, 80, 8);
            // Five facings of four 48x40 poses each.
            Stage.Butterfly1 = Facings("Stage/Butterfly1", 5, 48, 40, 4);
            Stage.Butterfly2 = Facings("Stage/Butterfly2", 5, 48, 40, 4);
            Stage.Butterfly3 = Facings("Stage/Butterfly3", 5, 48, 40, 4);
        }

        /// <summary>
        /// Registers a whole image found under Content/Textures.
        /// </summary>
        static TextureEntry Add(string name)
        {
            // Whole-image entry; for example Add("Map/Star") registers "Textures/Map/Star". The
            // value AddTexture returns is what the fields keep.
            return Base.AddTexture(new TextureEntry("Textures/" + name));
        }

        /// <summary>
        /// Registers a sheet of poses laid out as TextureEntry.Load reads them.
        /// </summary>
        static TextureEntry Add(string name, int posewidth, int poseheight, int poses)
        {
            // Same prefix rule as the whole-image Add, but the size and count tell TextureEntry
            // how to cut the sheet.
            return Base.AddTexture(new TextureEntry("Textures/" + name, posewidth, poseheight, poses));
        }

        /// <summary>
        /// One sheet per facing, named name/0, name/1 and so on.
        /// </summary>
        static List<TextureEntry> Facings(string name, int count, int posewidth, int poseheight, int poses)
        {
            // Every entry in the list shares the same pose size and count; only the path suffix
            // differs.
            List<TextureEntry> list = new List<TextureEntry>();
            for (int i = 0; i < count; i++)
            {
                // Suffixes run from 0 to count - 1, so Butterfly1 with a count of 5 reads
                // "Stage/Butterfly1/0" through "/4".
                list.Add(Add(name + "/" + i, posewidth, poseheight, poses));
            }
            return list;
        }

        static List<TextureEntry> Factory(string name)
        {
            // The list order is fixed: working sheet first, still picture second.
            return new List<TextureEntry> { Add("Factories/" + name + "/Working", 150, 170, 4), Add("Factories/" + name + "/Still") };
        }

        /// <summary>
        /// Plant.cs plays animation 1 up to the middle pose (4), where the plant asks for water, 2
        /// while it waits there, 3 on to the last pose (9), and 4 while it blooms; it reads the
        /// pose paddings for its hit test.
        /// </summary>
        static TextureEntry Plant(string name)
        {
            // Ten poses of 112x140; the animation ranges below depend on this count.
            TextureEntry entry = Add("Plants/" + name, 112, 140, 10);
            // The arguments are pose count and first pose: 5 from 0 covers poses 0-4 and ends on
            // the middle pose.
            entry.AddAnimation(SpriteAnimations.CountAnimation(5, 0));
            // One pose held at 4.
            entry.AddAnimation(SpriteAnimations.CountAnimation(1, 4));
            // 6 poses from 4 covers 4 through 9 (4 + 6 - 1), so it reaches the sheet's last pose
            // exactly; a sheet with a different pose count needs this range changed.
            entry.AddAnimation(SpriteAnimations.CountAnimation(6, 4));
            // One pose held at 9, the last.
            entry.AddAnimation(SpriteAnimations.CountAnimation(1, 9));
            // Crops are the only entries in this file with padding turned on.
            entry.AutoPadding = true;
            return entry;
        }
    }
}
