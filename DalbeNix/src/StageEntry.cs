using System;
using System.Linq;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// One stage of the campaign: what it starts with, what it allows, its weather and goals, and
    /// the player's result (Completed, Gold, Time), which the profile saves.
    /// </summary>
    public class StageEntry
    {
        public int Level;
        public string Name;
        /// <summary>
        /// The best time in whole seconds, 0 before the first clear.
        /// </summary>
        public int Time;
        public float TimeGold;
        public int Money;
        public int PlantColumns;
        public int PlantLines;
        public int Hedgehogs;
        /// <summary>
        /// 1 when storage can be built.
        /// </summary>
        public int Storage = 1;
        /// <summary>
        /// 1 for each animal, crop and factory (in Data's order) the player may buy.
        /// </summary>
        public int[] Animals;
        public int[] Plants;
        public int[] Factories;
        /// <summary>
        /// Upgrade caps per factory and crop, in Data's order, and for the storage; -1 is no cap.
        /// </summary>
        public int[] MaxFactoryLevels;
        public int[] MaxPlantLevels;
        public int MaxStorageLevel = -1;
        public Season Season;
        /// <summary>
        /// Rain (snow in winter) strength, the share of the weather window it covers, and the
        /// window as a share of the gold time.
        /// </summary>
        public float RainPower;
        public float RainCoverage;
        public float RainDistribution;
        public bool Completed;
        public bool Gold;
        public bool Final;
        /// <summary>
        /// The story picture shown before the stage, 0 for none.
        /// </summary>
        public int Story;
        public string Description = "";
        public string Limits = "";
        public TextureEntry DescriptionImage = Textures.Products.Money;
        public ItemList<Counted> Goals = new ItemList<Counted>();
        /// <summary>
        /// Counts per animal and product, and the level each crop starts at (-1 for level 1).
        /// </summary>
        public IntArray StartingAnimals = new IntArray(Data.Animals.Count, 0);
        public IntArray StartingProducts = new IntArray(Data.Products.Count, 0);
        public IntArray PlantLevels = new IntArray(Data.Plants.Count, -1);
        /// <summary>
        /// The crop in each plot as its index in Data.Plants, [column, line]; -1 is an empty plot.
        /// </summary>
        public IntArray2D StartingPlants;
        /// <summary>
        /// The building in each slot; null is an empty slot.
        /// </summary>
        public FactoryArray StartingFactories;

        public StageEntry(int id, string name, float timegold, int money, int plantcolumns, int plantlines, int factories, bool hedgehogs, int hedgehogcount)
        {
            Level = id;
            Name = name;
            TimeGold = timegold;
            Money = money;
            PlantColumns = plantcolumns;
            PlantLines = plantlines;
            if (hedgehogs)
            {
                Hedgehogs = hedgehogcount;
            }
            StartingPlants = new IntArray2D(plantcolumns, plantlines, -1);
            StartingFactories = new FactoryArray(factories);
            Animals = new int[Data.Animals.Count];
            Plants = new int[Data.Plants.Count];
            Factories = new int[Data.Factories.Count];
            MaxFactoryLevels = Enumerable.Repeat(-1, Data.Factories.Count).ToArray();
            MaxPlantLevels = Enumerable.Repeat(-1, Data.Plants.Count).ToArray();
        }
        public StageEntry(int id, string name, float timegold, int money, int plantcolumns, int plantlines, int factories, bool hedgehogs)
            : this(id, name, timegold, money, plantcolumns, plantlines, factories, hedgehogs, 1)
        {
        }
        public StageEntry(int id, string name, float timegold, int money, int plantcolumns, int plantlines, int factories)
            : this(id, name, timegold, money, plantcolumns, plantlines, factories, false)
        {
        }
        /// <summary>
        /// Allows every animal, crop and factory up to and including the ones given; a null factory
        /// allows none.
        /// </summary>
        public void SetAllowedUpTo(AnimalEntry animal, PlantType plant, FactoryType factory)
        {
            for (int i = 0; i <= animal.Index; i++)
            {
                Animals[i] = 1;
            }
            for (int i = 0; i <= plant.Index; i++)
            {
                Plants[i] = 1;
            }
            if (factory != null)
            {
                for (int i = 0; i <= factory.Index; i++)
                {
                    Factories[i] = 1;
                }
            }
        }
        /// <summary>
        /// With the power alone the weather lasts the whole stage.
        /// </summary>
        public void SetClimate(Season season, float power, float coverage, float distribution)
        {
            Season = season;
            RainPower = power;
            RainCoverage = coverage;
            RainDistribution = distribution;
        }
        public void SetClimate(Season season, float power, float coverage)
        {
            SetClimate(season, power, coverage, 1f);
        }
        public void SetClimate(Season season, float power)
        {
            SetClimate(season, power, 1f);
        }
        /// <summary>
        /// Pairs of a Counted key (a product, an animal or Money) and the count to reach.
        /// </summary>
        public void SetGoals(params object[] goals)
        {
            for (int i = 0; i < goals.Length; i += 2)
            {
                Goals.Items.Add(new ItemCount<Counted>((Counted)goals[i], (int)goals[i + 1]));
            }
        }
        public void SetInfo(TextureEntry image, string description, string limits)
        {
            DescriptionImage = image;
            Description = description;
            Limits = limits;
        }
    }
    /// <summary>
    /// An int per animal, product or crop.
    /// </summary>
    public class IntArray
    {
        public int[] Values;
        public IntArray(int length, int value)
        {
            Values = new int[length];
            SetAll(value);
        }
        public int Length
        {
            get { return Values.Length; }
        }
        public int this[int index]
        {
            get { return Values[index]; }
        }
        public void Set(params int[] values)
        {
            Values = values;
        }
        public void SetAll(int value)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                Values[i] = value;
            }
        }
        /// <summary>
        /// Pairs of an index and its value; the others keep theirs.
        /// </summary>
        public void SetSome(params int[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Values[pairs[i]] = pairs[i + 1];
            }
        }
    }
    public class IntArray2D
    {
        public int[,] Values;
        public IntArray2D(int columns, int lines, int value)
        {
            Values = new int[columns, lines];
            for (int i = 0; i < columns; i++)
            {
                for (int j = 0; j < lines; j++)
                {
                    Values[i, j] = value;
                }
            }
        }
        public int this[int column, int line]
        {
            get { return Values[column, line]; }
        }
        public void Set(int[,] values)
        {
            Values = values;
        }
    }
    public class FactoryArray
    {
        public StartingFactory[] Values;
        public FactoryArray(int length)
        {
            Values = new StartingFactory[length];
        }
        public int Length
        {
            get { return Values.Length; }
        }
        public StartingFactory this[int index]
        {
            get { return Values[index]; }
        }
        public void Set(params StartingFactory[] values)
        {
            Values = values;
        }
    }
}
