using System.Collections.Generic;
using System.Linq;
using DalbeNix;
using SymeMex;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Tests.DataModelLastOrderer", "Tests")]

namespace Tests
{
    /// <summary>
    /// Runs the test classes in name order, DataModelTests last (xunit's own order is random). Data
    /// is built once a process, from the Textures entries of the Textures.Init before it; those of
    /// DataModelTests are never loaded, so a game started after it would draw unloaded entries.
    /// </summary>
    public class DataModelLastOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.EndsWith(".DataModelTests")).ThenBy(c => c.DisplayName);
        }
    }

    /// <summary>
    /// The catalogue in Data and the rules of its entries. Data is static and shared, so every
    /// test that changes counts or levels is in this one class (xunit runs a class's tests one at
    /// a time) and sets what it reads first.
    /// </summary>
    public class DataModelTests
    {
        /// <summary>
        /// Data holds the Textures entries, so as in Game1.cs the catalogue of textures comes
        /// first, and it needs a Game for its content managers (no window is shown, nothing is
        /// loaded).
        /// </summary>
        public DataModelTests()
        {
            if (BaseGame.Game == null)
            {
                BaseGame.Game = new Microsoft.Xna.Framework.Game();
            }
            if (Textures.Base == null)
            {
                Textures.Init();
            }
        }

        static StageEntry Stage(string name)
        {
            return Data.Stages.First(s => s.Name == name);
        }

        [Fact]
        public void TheCatalogueBuildsAndEveryStageResolvesToItsEntries()
        {
            Assert.Equal(77, Data.Stages.Count);
            for (int i = 0; i < Data.Stages.Count; i++)
            {
                StageEntry stage = Data.Stages[i];
                Assert.Equal(i + 1, stage.Level);
                Assert.NotEmpty(stage.Goals.Items);
                foreach (ItemCount<Counted> goal in stage.Goals.Items)
                {
                    Assert.True(goal.Item == Data.Money || Data.Products.Contains(goal.Item as ProductEntry) || Data.Animals.Contains(goal.Item as AnimalEntry));
                    Assert.True(goal.Count > 0);
                }
                Assert.Equal(Data.Products.Count, stage.StartingProducts.Length);
                Assert.Equal(Data.Animals.Count, stage.StartingAnimals.Length);
                Assert.Equal(Data.Plants.Count, stage.PlantLevels.Length);
                for (int c = 0; c < stage.PlantColumns; c++)
                {
                    for (int l = 0; l < stage.PlantLines; l++)
                    {
                        Assert.InRange(stage.StartingPlants[c, l], -1, Data.Plants.Count - 1);
                    }
                }
                for (int f = 0; f < stage.StartingFactories.Length; f++)
                {
                    StartingFactory factory = stage.StartingFactories[f];
                    if (factory != null)
                    {
                        Assert.True(factory.Index == 99 || factory.Index < Data.Factories.Count);
                        Assert.InRange(factory.Level, 1, 3);
                    }
                }
            }

            Assert.Same(Data.Egg, Data.Stages[0].Goals[0].Item);
            Assert.Equal(5, Data.Stages[0].Goals[0].Count);
            Assert.Equal(new[] { 1, 0, 0 }, Data.Stages[0].Animals);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Data.Stages[0].Plants);
            Assert.All(Data.Stages[0].Factories, f => Assert.Equal(0, f));
            Assert.Equal(1, Stage("Stage 5").Factories.Sum());
            Assert.Equal(1, Stage("Stage 5").Factories[Data.Mill.Index]);
            Assert.Equal(100, Stage("Stage 4").StartingProducts[(int)Data.Grass]);
            Assert.Equal((int)Data.GrassPlant, Stage("Stage 4").StartingPlants[1, 0]);
            Assert.Equal(-1, Stage("Stage 10").StartingPlants[1, 4]);
            Assert.Same(Data.Money, Stage("Stage 10").Goals[0].Item);
            Assert.Equal(1500, Stage("Stage 10").Goals[0].Count);
            Assert.Equal(100 + Data.WheatPrice * 8, Stage("Stage 10").Money);
            Assert.Equal(3, Stage("Stage 30").PlantLevels[(int)Data.BambooPlant]);
            Assert.Equal(-1, Stage("Stage 30").PlantLevels[(int)Data.WheatPlant]);

            StartingFactory[] slots = Stage("Stage 22").StartingFactories.Values;
            Assert.Equal(99, slots[0].Index);
            Assert.Equal(2, slots[0].Level);
            Assert.Equal(Data.Pastamaker.Index, slots[1].Index);
            Assert.Equal(2, slots[1].Level);
            Assert.Equal(Data.Mill.Index, Stage("Stage 6").StartingFactories[1].Index);
            Assert.Equal(1, Stage("Stage 6").StartingFactories[1].Level);
            Assert.Null(Stage("Stage 13").StartingFactories[0]);

            // Hedgehogs come from the optional arguments; a lone true gives one.
            Assert.Equal(1, Data.Stages[0].Hedgehogs);
            Assert.Equal(2, Stage("Stage 18").Hedgehogs);
            Assert.Equal(0, Stage("Stage 4").Hedgehogs);
            // A lone rain power lasts the whole stage; a second value is its coverage.
            Assert.Equal(1f, Stage("Stage 11").RainPower);
            Assert.Equal(1f, Stage("Stage 11").RainCoverage);
            Assert.Equal(0.5f, Stage("Stage 14").RainCoverage);
            Assert.Equal(1f, Stage("Stage 14").RainDistribution);
            Assert.Equal(Season.Autumn, Stage("Stage 14").Season);

            // The static constructor's fixed values replace the formula ones.
            Assert.Equal(80, Data.Mill.Levels[0].Conditions[0].Count);
            Assert.Equal(32, Data.Wheat.Price);
            Assert.Same(Data.Flour, Data.Mill.Current.Products[0].Item);
        }

        [Fact]
        public void CostsAreCheckedAndPaidAgainstTheMoney()
        {
            Data.Money.Count = 149;
            Assert.False(Data.Chicken.Conditions.Check());
            Data.Money.Count = 150;
            Assert.True(Data.Chicken.Conditions.Check());
            Data.Chicken.Conditions.Pay();
            Assert.Equal(0, Data.Money.Count);

            Data.WheatPlant.SetLevel(1);
            Data.Money.Count = 300;
            Data.WheatPlant.Current.Conditions.Pay();
            Assert.Equal(275, Data.Money.Count);
            Assert.True(Data.WheatPlant.NextLevel().LevelConditions.Check());
            Data.WheatPlant.NextLevel().LevelConditions.Pay();
            Assert.Equal(25, Data.Money.Count);
            Assert.False(Data.WheatPlant.NextLevel().LevelConditions.Check());

            // A goal holds once the item's own count reaches it.
            ItemCount<Counted> goal = Stage("Stage 10").Goals[0];
            Data.Money.Count = 1499;
            Assert.False(goal.Check());
            Data.Money.Count = 1500;
            Assert.True(goal.Check());
        }

        [Fact]
        public void AFactoryRunTakesItsInputsAndAHarvestGivesItsOutput()
        {
            FactoryEntry pasta = Data.Pastamaker.Current;
            Data.Flour.Count = 2;
            Data.Egg.Count = 0;
            Data.Pasta.Count = 0;
            Assert.False(pasta.ProductsNeeded.Check());
            Data.Egg.Count = 1;
            Assert.True(pasta.ProductsNeeded.Check());
            pasta.ProductsNeeded.Pay();
            Assert.Equal(1, Data.Flour.Count);
            Assert.Equal(0, Data.Egg.Count);
            Assert.False(pasta.ProductsNeeded.Check());
            pasta.Products.Receive();
            Assert.Equal(1, Data.Pasta.Count);
            Assert.Equal(2, pasta.Producer.Products.Count);

            // The grass crop's levels yield 5, 10 and 16.
            Data.Grass.Count = 0;
            Data.GrassPlant.Levels[2].Products.Receive();
            Assert.Equal(16, Data.Grass.Count);
        }

        [Fact]
        public void TheStorageListShowsOnlyWhatIsStoredAndEachLevelHoldsMore()
        {
            foreach (ProductEntry product in Data.Products)
            {
                product.Count = 0;
            }
            Data.Grass.Count = 50;
            Data.Wheat.Count = 3;
            Data.Storage.Items.Update();
            Assert.Equal(new[] { Data.Wheat }, Data.Storage.Items.Items.Select(i => i.Product));
            Data.Wheat.Count = 0;
            Data.Storage.Items.Update();
            Assert.Empty(Data.Storage.Items.Items);

            Assert.Equal(new[] { 10, 20, 40, 70, 100 }, Data.Storage.Levels.Select(l => l.Space));
            StartingFactory storage = Data.Storage;
            Assert.Equal(99, storage.Index);
            Assert.Equal(3, Data.Storage.L3.Level);
        }

        [Fact]
        public void PlantsAndFactoriesUpgradeOnlyUpToTheStagesCap()
        {
            // A new stage caps nothing, so Stage's constructor resets every cap.
            StageEntry entry = new StageEntry(0, "Test", 60, 0, 1, 1, 1);
            Assert.All(entry.MaxFactoryLevels, m => Assert.Equal(-1, m));
            Assert.Equal(Data.Plants.Count, entry.MaxPlantLevels.Length);
            Assert.Equal(-1, entry.MaxStorageLevel);

            Data.Mill.SetLevel(1);
            Data.Mill.SetMaxLevel(2);
            Data.Mill.Upgrade();
            Data.Mill.Upgrade();
            Assert.Equal(2, Data.Mill.CurrentLevel);
            Assert.Same(Data.Mill.Levels[1], Data.Mill.Current);
            Data.Mill.ResetMaxLevel();
            Data.Mill.Upgrade();
            Data.Mill.Upgrade();
            Assert.Equal(3, Data.Mill.CurrentLevel);
            Data.Mill.SetLevel(1);

            Data.CornPlant.SetLevel(1);
            Data.CornPlant.SetMaxLevel(1);
            Assert.False(Data.CornPlant.Upgradeable);
            Data.CornPlant.Upgrade();
            Assert.Equal(1, Data.CornPlant.CurrentLevel);
            Data.CornPlant.ResetMaxLevel();
        }
    }
}
