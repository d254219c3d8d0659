/*
 * Drives whole stages through TestGame.Run: each test hands Run an iterator that yields waits, and
 * the iterator starts a stage through Start, clicks shop items, plots and factory slots with
 * g.Click and polls with g.Until, writing one note per check into a shared list. The stage is
 * built by a Func that Start calls inside the run, after the game has loaded Data. That Func also
 * shortens static timings, saving the old values into the test's locals so the finally block can
 * put them back. A failed check is still noted, with a NOT prefix, so the final Assert.Equal shows
 * which step broke, and a run that stopped early leaves the list short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalbeNix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Playing a stage in the window: a profile is made, the stage is started as Map starts it
    /// (GoTo with its Begin screen, then a click), and the shop, plots, factory slots and products
    /// are clicked with the mouse. Data is static, so every test puts back the values it shortened.
    /// Each test notes what it saw in order and compares the notes at the end.
    /// </summary>
    public class StageJobsTests
    {
        /// <summary>
        /// Starts with 1200 money and 3 grass, in summer with 0, under which the notes expect no
        /// rain; the money notes trace 1200 - 150 = 1050 for the chicken, then 1050 - 500 = 550 for
        /// the hedgehog.
        /// </summary>
        [Fact]
        public void AnimalsAreBoughtForTheirPriceEatTheFoodGivenProduceAndDieOfHunger()
        {
            var seen = new List<string>();
            // These stay 0 until the setup lambda has run, and the finally block restores only
            // when hunger was set, so a run that fails before building the stage writes nothing
            // back into Data.
            float hunger = 0, grow = 0;
            try
            {
                TestGame.FreshHome();
                TestGame.Run(g => Animals(g, seen, () =>
                {
                    // Shorter waits than the game's (hungry every 1 s instead of 6.5, starving
                    // after 4 x 1 s instead of 4 x 15 s), so the run needs fewer frames.
                    hunger = Data.Chicken.HungerTime;
                    // Grass growth is shortened as well and is restored together with the hunger
                    // time.
                    grow = Data.GrassPlant.Levels[0].GrowTime;
                    Data.Chicken.HungerTime = 1;
                    Data.GrassPlant.Levels[0].GrowTime = 1;
                    StageEntry entry = Entry(1200, false);
                    // The 3 grass in stock are what the chicken eats, and a later note expects the
                    // count back at 0.
                    entry.StartingProducts.SetSome((int)Data.Grass, 3);
                    entry.SetClimate(Season.Summer, 0f);
                    return entry;
                }));
            }
            finally
            {
                if (hunger > 0)
                {
                    Data.Chicken.HungerTime = hunger;
                    Data.GrassPlant.Levels[0].GrowTime = grow;
                }
            }
            Assert.Equal(new[] { "shop: grass, chicken, hedgehog", "chicken for 150", "hedgehog for 500", "second hedgehog refused at 550 of 1000",
                "walks into the pen", "music, wind and birds, no rain, butterflies", "ate 3 grass, laid an egg, stored", "died of hunger" }, seen);
        }

        static IEnumerable<int> Animals(TestGame g, List<string> seen, Func<StageEntry> entry)
        {
            Stage stage = null;
            // Start hands the stage out through the callback, because an iterator cannot return a
            // value alongside its waits.
            foreach (int w in Start(g, entry, s => stage = s)) yield return w;
            // The shop holds the allowed crops, then the allowed animals, then the hedgehog.
            List<AnimalButton> shop = stage.AnimalMenu.list.Items;
            Note(seen, shop.Count == 3 && shop[0].PlantType == Data.GrassPlant && shop[1].Entry == Data.Chicken && shop[2].Hedgehog, "shop: grass, chicken, hedgehog");
            foreach (int w in g.Click(shop[1].Rectangle.Rectangle)) yield return w;
            Note(seen, Data.Money.Count == 1050 && stage.Chickens.Count == 1 && Data.Chicken.Count == 1, "chicken for 150");
            foreach (int w in g.Click(shop[2].Rectangle.Rectangle)) yield return w;
            Note(seen, Data.Money.Count == 550 && stage.Gatherers.Count == 1, "hedgehog for 500");
            // A second click on the hedgehog must change neither the money nor the gatherer count.
            foreach (int w in g.Click(shop[2].Rectangle.Rectangle)) yield return w;
            Note(seen, Data.Money.Count == 550 && stage.Gatherers.Count == 1, "second hedgehog refused at 550 of 1000");
            Animal chicken = stage.Chickens[0];
            // This checks only that the chicken's move is under way and ends inside the current
            // layout's pen, not that it has arrived.
            Note(seen, chicken.Sprites.Moving && Layouts.Current.Pen.Contains(chicken.Sprites.PositionChange.End), "walks into the pen");
            Note(seen, Playing(Sounds.Music.Instance) && Playing(Sounds.Wind.Instance) && Playing(Sounds.Bird.Instance)
                && !stage.Rain.Raining && !Playing(Sounds.Rain.Instance) && stage.Butterflies.Count > 0, "music, wind and birds, no rain, butterflies");
            bool egg = false;
            // egg latches with |= because the laid egg is carried into storage and leaves
            // stage.Products, so the final state alone could not show it was ever lying there;
            // 1500 bounds the wait.
            foreach (int w in g.Until(() => (egg |= stage.Products.Any(p => p.Entry == Data.Egg)) && Data.Grass.Count == 0 && Data.Egg.Count == 1, 1500)) yield return w;
            Note(seen, egg && Data.Grass.Count == 0 && Data.Egg.Count == 1, "ate 3 grass, laid an egg, stored");
            // With the grass gone and hunger every 1 s the chicken starves, and the note then
            // expects it gone from every list, with Data.Chicken.Count back at 0.
            foreach (int w in g.Until(() => stage.Animals.Count == 0, 1500)) yield return w;
            Note(seen, stage.Animals.Count == 0 && stage.Chickens.Count == 0 && Data.Chicken.Count == 0, "died of hunger");
        }

        /// <summary>
        /// Plays the real first stage with every StageTutorial1 check set, so its goal, water and
        /// bloom tutorials all show; two plantings of 10 take the money to 440, then 430.
        /// </summary>
        [Fact]
        public void OnTheFirstStageItsTutorialsShowAndPlantsAreBoughtFromTheShopOrAnEmptyPlotWateredGrownAndHarvested()
        {
            var seen = new List<string>();
            bool[] flags = null;
            float grow = 0;
            try
            {
                TestGame.FreshHome();
                TestGame.Run(g => Plants(g, seen, () =>
                {
                    // The checks are copied before they are forced true; a true check means its
                    // tutorial is still to show, and the note after the goal tutorial expects the
                    // first one cleared.
                    flags = StageTutorial1.Checks.ToArray();
                    for (int i = 0; i < flags.Length; i++)
                    {
                        StageTutorial1.Checks[i] = true;
                    }
                    // Grows in 2 s instead of 15.
                    grow = Data.GrassPlant.Levels[0].GrowTime;
                    Data.GrassPlant.Levels[0].GrowTime = 2;
                    // Completed is set false both here and in finally, so the run starts and ends
                    // with the first stage not completed.
                    Data.Stages[0].Completed = false;
                    return Data.Stages[0];
                }));
            }
            finally
            {
                // flags is null only if setup never ran; the list is cleared and refilled in
                // place, so StageTutorial1.Checks keeps the same list object.
                if (flags != null)
                {
                    StageTutorial1.Checks.Clear();
                    StageTutorial1.Checks.AddRange(flags);
                    Data.GrassPlant.Levels[0].GrowTime = grow;
                    Data.Stages[0].Completed = false;
                }
            }
            Assert.Equal(new[] { "tutorial of 7 steps at the goal", "closed, flag cleared", "planted for 10", "water tutorial at the plant",
                "watered", "bloom tutorial at the plant", "harvested 5 grass", "empty plot opens the plant menu", "planted there for 10" }, seen);
        }

        static IEnumerable<int> Plants(TestGame g, List<string> seen, Func<StageEntry> entry)
        {
            Stage stage = null;
            // settle is false, so Tutorial's own wait, not a fixed pause, catches the goal
            // tutorial once it is on top.
            foreach (int w in Start(g, entry, s => stage = s, false)) yield return w;
            // Seven clicks close the goal tutorial, which is expected to hold 6 scripts, open with
            // the goal text and point at the first goal's centre.
            foreach (int w in Tutorial(g, 7, t => Note(seen, t.Scripts.Count == 6 && t.Text.GetText().StartsWith("Complete these Goals")
                && At(t, stage.Goals[0].Rectangle.Center), "tutorial of 7 steps at the goal"))) yield return w;
            Note(seen, g.TopIs("Stage") && !StageTutorial1.Checks[0], "closed, flag cleared");
            // The first shop item is grass, so this click plants into the first plot and leaves
            // every other plot an EmptyPlantTile.
            foreach (int w in g.Click(stage.AnimalMenu.list.Items[0].Rectangle.Rectangle)) yield return w;
            Plant plant = stage.Plants.Items[0] as Plant;
            Note(seen, plant != null && Data.Money.Count == 440 && stage.Plants.Items.Skip(1).All(i => i is EmptyPlantTile), "planted for 10");
            // The water and bloom tutorials are expected to point 50 left of and 50 above the
            // plant's centre.
            Vector2 near = new Vector2(plant.Rectangle.Center.X - 50, plant.Rectangle.Center.Y - 50);
            foreach (int w in Tutorial(g, 2, t => Note(seen, plant.Thirsty && t.Text.GetText().StartsWith("This plant needs watering") && At(t, near),
                "water tutorial at the plant"))) yield return w;
            // Clicking a thirsty plant waters it; the later click on the same plant, once it
            // blooms, harvests it.
            foreach (int w in g.Click(plant.Rectangle.Rectangle)) yield return w;
            Note(seen, !plant.Thirsty && !plant.Dead, "watered");
            foreach (int w in Tutorial(g, 1, t => Note(seen, plant.Bloom && t.Text.GetText().StartsWith("This plant has grown") && At(t, near),
                "bloom tutorial at the plant"))) yield return w;
            foreach (int w in g.Click(plant.Rectangle.Rectangle)) yield return w;
            // The harvest puts 5 grass into stock and turns the plot back into an EmptyPlantTile.
            Note(seen, Data.Grass.Count == 5 && stage.Plants.Items[0] is EmptyPlantTile, "harvested 5 grass");
            foreach (int w in g.Click(stage.Plants.Items[0].Rectangle.Rectangle)) yield return w;
            // The plant menu gets time to open before the check that it lies wholly within the
            // stage rectangle.
            yield return 20;
            Note(seen, stage.PlantMenu.Active && Inside(stage, stage.PlantMenu.Rectangle), "empty plot opens the plant menu");
            foreach (int w in g.Click(stage.PlantMenu.list.Items[0].Rectangle.Rectangle)) yield return w;
            Note(seen, stage.Plants.Items[0] is Plant && Data.Money.Count == 430, "planted there for 10");
        }

        /// <summary>
        /// Starts with 1000 money, 3 wheat, the mill capped at level 2, and autumn with 1; the
        /// money goes 1000 - 80 = 920 for the mill, then 920 - 90 = 830 for the upgrade, and stays
        /// 830 on the capped click.
        /// </summary>
        [Fact]
        public void AFactoryIsBuiltOnAnEmptySlotRunsOnItsInputsUpgradesToTheCapAndIsDeletedAfterAConfirm()
        {
            var seen = new List<string>();
            float time = 0;
            try
            {
                TestGame.FreshHome();
                TestGame.Run(g => Factories(g, seen, () =>
                {
                    // A run takes 60 frames instead of 450.
                    time = Data.Mill.Levels[0].ProductionTime;
                    Data.Mill.Levels[0].ProductionTime = 60;
                    Data.Mill.Levels[1].ProductionTime = 60;
                    StageEntry entry = Entry(1000, false);
                    // Allowing up to the oven makes the slot menu offer storage, the mill and the
                    // oven.
                    entry.SetAllowedUpTo(Data.Chicken, Data.WheatPlant, Data.Oven);
                    entry.StartingProducts.SetSome((int)Data.Wheat, 3);
                    // The cap of 2 is what the second upgrade click runs into.
                    entry.MaxFactoryLevels[Data.Mill.Index] = 2;
                    entry.SetClimate(Season.Autumn, 1f);
                    return entry;
                }));
            }
            finally
            {
                if (time > 0)
                {
                    Data.Mill.Levels[0].ProductionTime = time;
                    Data.Mill.Levels[1].ProductionTime = time;
                }
            }
            Assert.Equal(new[] { "tools menu: storage, flour, bread", "mill for 80", "runs on 1 wheat", "gives 1 flour",
                "level 2 for 90", "capped at 2", "runs 2 wheat into 2 flour", "asks to delete", "deleted",
                "rain with its sound" }, seen);
        }

        static IEnumerable<int> Factories(TestGame g, List<string> seen, Func<StageEntry> entry)
        {
            Stage stage = null;
            foreach (int w in Start(g, entry, s => stage = s)) yield return w;
            // Items[0] holds the storage from Entry, so Items[1] is the first empty slot, and
            // clicking it opens ToolSelect.
            foreach (int w in g.Click(stage.Factories.Items[1].Rectangle.Rectangle)) yield return w;
            yield return 30;
            List<FactoryItem> items = stage.Tools.FactoryMenu.list.Items;
            Note(seen, g.TopIs("ToolSelect") && items.Count == 3 && items[0].IsStorage && items[1].Entry == Data.Mill && items[2].Entry == Data.Oven
                && Inside(stage, stage.Tools.FactoryMenu.Rectangle), "tools menu: storage, flour, bread");
            foreach (int w in g.Click(items[1].Rectangle.Rectangle)) yield return w;
            // Buying closes ToolSelect, and the wait ends once the stage is back on top, within
            // 120.
            foreach (int w in g.Until(() => g.TopIs("Stage"), 120)) yield return w;
            Factory mill = stage.Factories.Items[1] as Factory;
            Note(seen, mill != null && mill.Entry == Data.Mill && Data.Money.Count == 920 && g.TopIs("Stage"), "mill for 80");
            // Clicking the built mill starts a run that takes 1 wheat from stock, 3 to 2.
            foreach (int w in g.Click(mill.Rectangle.Center)) yield return w;
            Note(seen, mill.Working && Data.Wheat.Count == 2, "runs on 1 wheat");
            foreach (int w in g.Until(() => !mill.Working, 200)) yield return w;
            Note(seen, stage.Products.Count(p => p.Entry == Data.Flour) == 1, "gives 1 flour");
            // The upgrade and delete buttons are read from the mill by field name through
            // TestGame.Field and clicked at their positions.
            SpriteButton upgrade = (SpriteButton)TestGame.Field(mill, "upgradebutton");
            foreach (int w in g.Click(upgrade.Position)) yield return w;
            Note(seen, mill.CurrentLevel == 2 && Data.Money.Count == 830, "level 2 for 90");
            foreach (int w in g.Click(upgrade.Position)) yield return w;
            // At the cap the mill reports not upgradeable, and the click costs nothing.
            Note(seen, mill.CurrentLevel == 2 && !mill.Upgradeable && Data.Money.Count == 830, "capped at 2");
            foreach (int w in g.Click(mill.Rectangle.Center)) yield return w;
            foreach (int w in g.Until(() => !mill.Working, 200)) yield return w;
            // The level-2 run uses the last 2 wheat and adds 2 flour to the 1 still lying on the
            // stage, 3 in all.
            Note(seen, Data.Wheat.Count == 0 && stage.Products.Count(p => p.Entry == Data.Flour) == 3, "runs 2 wheat into 2 flour");
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(mill, "deletebutton")).Position)) yield return w;
            yield return 40;
            // Delete asks first: the confirm screen is on top and the mill still fills its slot.
            Note(seen, g.TopIs("ConfirmScreen") && stage.Factories.Items[1] == mill, "asks to delete");
            // This click on the confirm screen is expected to leave the slot an EmptyFactoryTile
            // with the stage back on top.
            foreach (int w in g.Click(new Vector2(-80, 50))) yield return w;
            yield return 30;
            Note(seen, stage.Factories.Items[1] is EmptyFactoryTile && g.TopIs("Stage"), "deleted");
            // Autumn with 1 is expected to bring rain, play its sound and silence the birds.
            Note(seen, stage.Rain.Raining && Playing(Sounds.Rain.Instance) && Sounds.Bird.Volume == 0, "rain with its sound");
        }

        /// <summary>
        /// Starts with the hedgehog, 9 eggs and a goal of 15 eggs in winter with 1; storage holds
        /// 10, so only one of 3 laid eggs fits until a second storage, bought for 1000 - 100 = 900,
        /// raises the space to 20.
        /// </summary>
        [Fact]
        public void TheGathererCarriesProductsToStorageUntilItIsFullABoughtStorageAddsSpaceAndTheGoalFills()
        {
            var seen = new List<string>();
            TestGame.FreshHome();
            TestGame.Run(g => Storage(g, seen, () =>
            {
                StageEntry entry = Entry(1000, true);
                entry.StartingProducts.SetSome((int)Data.Egg, 9);
                // Clearing the far-off cake goal from Entry leaves the egg goal as the only one,
                // Goals[0].
                entry.Goals.Items.Clear();
                entry.SetGoals(Data.Egg, 15);
                entry.SetClimate(Season.Winter, 1f);
                return entry;
            }));
            Assert.Equal(new[] { "gathered one, storage full at 10", "a click is refused too", "storage for 100, space 20",
                "gathered the rest, stored 10 + 2", "goal shows 12 of 15", "snow" }, seen);
        }

        static IEnumerable<int> Storage(TestGame g, List<string> seen, Func<StageEntry> entry)
        {
            Stage stage = null;
            foreach (int w in Start(g, entry, s => stage = s)) yield return w;
            // Three eggs on the grass, as a chicken lays them.
            for (int i = 0; i < 3; i++)
            {
                stage.Products.Add(new Product(stage.AnimationManager, Data.Egg, new Vector2(100 + i * 60, 0), Color.White));
            }
            // 9 + 1 gathered egg = 10 fills the storage, and the extra wait shows the other two
            // staying on the grass.
            foreach (int w in g.Until(() => Data.Egg.Count == 10, 900)) yield return w;
            yield return 200;
            Note(seen, Data.Egg.Count == 10 && stage.Products.Count == 2 && Data.Storage.Capacity == 10, "gathered one, storage full at 10");
            // A click on a lying egg is refused as well, so the counts stay at 10 and 2.
            foreach (int w in g.Click(stage.Products[0].Sprite.Position)) yield return w;
            Note(seen, Data.Egg.Count == 10 && stage.Products.Count == 2, "a click is refused too");
            foreach (int w in g.Click(stage.Factories.Items[1].Rectangle.Rectangle)) yield return w;
            yield return 30;
            // The first item of the slot menu is the storage.
            foreach (int w in g.Click(stage.Tools.FactoryMenu.list.Items[0].Rectangle.Rectangle)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Stage"), 120)) yield return w;
            yield return 2;
            Note(seen, stage.Factories.Items[1] is Storage && Data.Money.Count == 900 && Data.Storage.Capacity == 20, "storage for 100, space 20");
            foreach (int w in g.Until(() => Data.Egg.Count == 12, 900)) yield return w;
            yield return 2;
            // The first storage is full at 10, and the new one in slot 1 holds the other 2.
            Note(seen, stage.Products.Count == 0 && ((Storage)stage.Factories.Items[0]).Stored == 10 && ((Storage)stage.Factories.Items[1]).Stored == 2,
                "gathered the rest, stored 10 + 2");
            Goal goal = stage.Goals[0];
            // The goal shows the texts 12 and 15, and its condition is not yet met.
            Note(seen, goal.HaveNow.GetText() == "12" && goal.Needed.GetText() == "15" && !goal.Condition.Check(), "goal shows 12 of 15");
            Note(seen, stage.Snow.Snowing && !stage.Rain.Raining, "snow");
        }

        /// <summary>
        /// A test stage at level 0 (no stage tutorial): two columns of three plots, a storage and
        /// three empty factory slots, grass and chickens for sale, a goal far off.
        /// </summary>
        static StageEntry Entry(int money, bool hedgehog)
        {
            StageEntry entry = new StageEntry(0, "Test", 600, money, 2, 3, 4, hedgehog);
            entry.SetAllowedUpTo(Data.Chicken, Data.GrassPlant, null);
            entry.StartingFactories.Set(Data.Storage, null, null, null);
            entry.SetGoals(Data.Cake, 1);
            return entry;
        }

        /// <summary>
        /// Makes the first profile, then starts the stage (made once the game has loaded Data) as
        /// Map does and clicks past Begin. Unless asked not to, it waits for the stage's fade-in.
        /// </summary>
        static IEnumerable<int> Start(TestGame g, Func<StageEntry> entry, Action<Stage> started, bool settle = true)
        {
            // A fresh home has no profile, so AddProfile opens first; the click point depends on
            // whether the High layout is current.
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            foreach (int w in g.Click(Layouts.Current == Layouts.High ? new Vector2(-100, 100) : new Vector2(-75, 75))) yield return w;
            yield return 30;
            // The entry is built only now, once Data is loaded, and the stage goes to the caller
            // through started before GoTo shows it.
            Stage stage = new Stage(entry());
            started(stage);
            // Begin is looked up by name in the game's assembly, built with the stage, and given
            // to GoTo together with it.
            g.Screens.GoTo(stage, (GameScreen)Activator.CreateInstance(typeof(Stage).Assembly.GetType("DalbeNix.Begin"), stage));
            foreach (int w in g.Until(() => g.TopIs("Begin"))) yield return w;
            yield return 60;
            // After the wait, a click at Vector2.Zero takes Begin away; the stage is running once
            // Begin is no longer on top.
            foreach (int w in g.Click(Vector2.Zero)) yield return w;
            foreach (int w in g.Until(() => !g.TopIs("Begin"))) yield return w;
            if (settle)
            {
                yield return 70;
            }
        }

        /// <summary>
        /// Waits for a stage tutorial, lets its fade-in pass (clicks are ignored until then), hands
        /// it over to be looked at, then clicks through its steps until it has closed.
        /// </summary>
        static IEnumerable<int> Tutorial(TestGame g, int steps, Action<TutorialScreen> shown)
        {
            // Polls up to 600 for a tutorial; if none opens, Top is not a TutorialScreen, nothing
            // is noted, and the test's list comes up short.
            foreach (int w in g.Until(() => g.TopIs("TutorialScreen"), 600)) yield return w;
            TutorialScreen tutorial = g.Top as TutorialScreen;
            yield return 65;
            if (tutorial == null)
            {
                yield break;
            }
            shown(tutorial);
            // One click per step; too few clicks leave the closing wait of 120 to end with the
            // tutorial still open.
            for (int i = 0; i < steps; i++)
            {
                foreach (int w in g.Click(Vector2.Zero)) yield return w;
            }
            foreach (int w in g.Until(() => !g.TopIs("TutorialScreen"), 120)) yield return w;
        }

        static bool At(TutorialScreen tutorial, Vector2 point)
        {
            // Within 1 unit, so float rounding in the tutorial's placement still counts as being
            // at the point.
            return Vector2.Distance(tutorial.TutorialShow.Position, point) < 1;
        }

        static bool Inside(Stage stage, Rectangle r)
        {
            Rectangle s = stage.Rectangle.Rectangle;
            // Wholly inside, with edges allowed to touch.
            return r.Left >= s.Left && r.Right <= s.Right && r.Top >= s.Top && r.Bottom <= s.Bottom;
        }

        static bool Playing(SoundEffectInstance sound)
        {
            return sound.State == SoundState.Playing;
        }

        static void Note(List<string> seen, bool ok, string what)
        {
            seen.Add(ok ? what : "NOT " + what);
        }
    }
}
