/*
 * Plays stage 1 with the mouse and keyboard to check selling and the pause screen. ToStage makes a
 * profile, presses Play and pushes a Stage with its Begin screen the way the map does, then each
 * test drives the screens by clicks and keys. Stage tutorials can appear at any moment and take
 * the top, so Open retries the opening action, and Settle and Dismiss click them away before
 * checking which screen is on top. Product counts are set straight in Data, and money, counts,
 * gatherers and the screen stack are compared before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalbeNix;
using Microsoft.Xna.Framework;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Selling and the pause screen, played in stage 1 with the mouse and keyboard.
    /// </summary>
    public class SellPauseJobsTests
    {
        [Fact]
        public void SellingSellsOneAndAllForTheirPriceWhileCancelAndEscapeSellNothing()
        {
            TestGame.FreshHome();
            TestGame.Run(g => Selling(g));
        }

        [Fact]
        public void PauseContinuesAndRestartAndExitAskBeforeRestartingOrReturningToTheMap()
        {
            TestGame.FreshHome();
            TestGame.Run(g => Pausing(g));
        }

        static IEnumerable<int> Selling(TestGame g)
        {
            foreach (int w in ToStage(g)) yield return w;
            Stage stage = (Stage)g.Screen("Stage");
            // Products in store, set through the game's own data as the gatherer would leave them.
            Data.Wheat.Count = 3;
            Data.Milk.Count = 5;
            // Money and gatherer count are recorded so the sale can be checked as a difference.
            int money = Data.Money.Count, gatherers = stage.Gatherers.Count;

            foreach (int w in OpenSelling(g)) yield return w;
            Selling sell = (Selling)g.Screen("Selling");
            SellEntry wheat = Row(sell, Data.Wheat.Name), milk = Row(sell, Data.Milk.Name);
            SellEntry hedgehog = sell.Grid.Items.First(e => e.Hedgehog);
            // Each filled row must lie inside the selling screen, with its price and its
            // all-button inside the row.
            foreach (SellEntry row in sell.Grid.Items.Where(e => !e.Empty))
            {
                Assert.True(Inside(sell.Rectangle, row.Rectangle), "row off the screen");
                Assert.True(Inside(row.Rectangle, row.PriceText.Position) && Inside(row.Rectangle, row.ButtonAll.Position), "price or buttons outside their row");
            }
            foreach (int w in g.Click(wheat.ButtonOne.Position)) yield return w;
            // A tutorial can come up after the first sale click and would swallow the next click,
            // so it is cleared here.
            foreach (int w in Dismiss(g)) yield return w;
            foreach (int w in g.Click(milk.ButtonAll.Position)) yield return w;
            foreach (int w in g.Click(hedgehog.ButtonOne.Position)) yield return w;
            Assert.Equal(new[] { 1, 5, 1 }, new[] { wheat.Sold, milk.Sold, hedgehog.Sold });
            foreach (int w in g.Click(sell.sellbutton.Position)) yield return w;
            Assert.Null(g.Screen("Selling"));
            // One wheat, five milk and the hedgehog sold for 250 are added; e.g. money 100, wheat
            // price 2 and milk price 3 would give 100 + 2 + 15 + 250 = 367.
            Assert.Equal(money + Data.Wheat.Price + 5 * Data.Milk.Price + 250, Data.Money.Count);
            // Wheat drops from 3 to 2, milk from 5 to 0, and selling the hedgehog removes one
            // gatherer from the stage.
            Assert.Equal(new[] { 2, 0, gatherers - 1 }, new[] { Data.Wheat.Count, Data.Milk.Count, stage.Gatherers.Count });

            // The storage opens it too; a sold line's X, Cancel and Escape sell nothing chosen.
            money = Data.Money.Count;
            foreach (int w in Open(g, () => g.Click(stage.Factories.Items.OfType<Storage>().First().Rectangle.Center), "Selling")) yield return w;
            sell = (Selling)g.Screen("Selling");
            wheat = Row(sell, Data.Wheat.Name);
            foreach (int w in g.Click(wheat.ButtonAll.Position)) yield return w;
            // Selling all marks the 2 wheat left after the first sale.
            Assert.Equal(2, wheat.Sold);
            foreach (int w in g.Click(wheat.SoldItem.ButtonCancel.Content)) yield return w;
            Assert.Equal(0, wheat.Sold);
            foreach (int w in g.Click(wheat.ButtonOne.Position)) yield return w;
            // Cancel closes the screen with one wheat chosen, which must not be sold.
            foreach (int w in g.Click(sell.cancelbutton.Position)) yield return w;
            Assert.Null(g.Screen("Selling"));
            foreach (int w in OpenSelling(g)) yield return w;
            foreach (int w in g.Click(Row((Selling)g.Screen("Selling"), Data.Wheat.Name).ButtonOne.Position)) yield return w;
            foreach (int w in g.Keys("Escape")) yield return w;
            Assert.Null(g.Screen("Selling"));
            // Neither money nor wheat changed across the X, Cancel and Escape paths.
            Assert.Equal(new[] { money, 2 }, new[] { Data.Money.Count, Data.Wheat.Count });
        }

        static IEnumerable<int> Pausing(TestGame g)
        {
            foreach (int w in ToStage(g)) yield return w;
            Stage stage = (Stage)g.Screen("Stage");

            foreach (int w in Open(g, () => g.Keys("Escape"), "Pause")) yield return w;
            // Continue closes Pause and gives the same stage back.
            foreach (int w in g.Click(((TextButton)TestGame.Field(g.Top, "ButtonContinue")).Position)) yield return w;
            foreach (int w in Settle(g, "Stage")) yield return w;
            Assert.Null(g.Screen("Pause"));

            foreach (int w in Open(g, () => g.Click(((TextButton)TestGame.Field(stage, "MenuButton")).Position), "Pause")) yield return w;
            foreach (int w in g.Click(((TextButton)TestGame.Field(g.Top, "ButtonRestart")).Position)) yield return w;
            foreach (int w in Settle(g, "ConfirmScreen")) yield return w;
            // "No" on the restart question returns to Pause with the same Stage instance.
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "nobutton")).Position)) yield return w;
            foreach (int w in Settle(g, "Pause")) yield return w;
            Assert.Same(stage, g.Screen("Stage"));
            foreach (int w in g.Click(((TextButton)TestGame.Field(g.Top, "ButtonRestart")).Position)) yield return w;
            foreach (int w in Settle(g, "ConfirmScreen")) yield return w;
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "yesbutton")).Position)) yield return w;
            foreach (int w in Settle(g, "Begin")) yield return w;
            // After a confirmed restart the stack holds a new Stage with its Begin screen on top,
            // above MainMenu and Map.
            Assert.Equal(new[] { "MainMenu", "Map", "Stage", "Begin" }, g.Screens.GetScreens().Select(s => s.GetType().Name));
            Assert.NotSame(stage, g.Screen("Stage"));

            // A click anywhere leaves Begin and starts the new stage.
            foreach (int w in g.Click(Vector2.Zero)) yield return w;
            foreach (int w in Settle(g, "Stage")) yield return w;
            foreach (int w in Open(g, () => g.Keys("Escape"), "Pause")) yield return w;
            foreach (int w in g.Click(((TextButton)TestGame.Field(g.Top, "ButtonExit")).Position)) yield return w;
            foreach (int w in Settle(g, "ConfirmScreen")) yield return w;
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "yesbutton")).Position)) yield return w;
            foreach (int w in Settle(g, "Map")) yield return w;
            // Confirmed Exit removes the stage and its screens, leaving MainMenu and Map.
            Assert.Equal(new[] { "MainMenu", "Map" }, g.Screens.GetScreens().Select(s => s.GetType().Name));
        }

        /// <summary>
        /// A new profile, Play, then stage 1 started the way the map starts it, and its Begin
        /// screen clicked away.
        /// </summary>
        static IEnumerable<int> ToStage(TestGame g)
        {
            foreach (int w in Settle(g, "AddProfile")) yield return w;
            foreach (int w in g.Keys("a b")) yield return w;
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "yesbutton")).Position)) yield return w;
            foreach (int w in Settle(g, "MainMenu")) yield return w;
            Text play = ((TextButton)TestGame.Field(g.Top, "ButtonArcade")).Content;
            foreach (int w in g.Click(play)) yield return w;
            foreach (int w in Settle(g, "Map")) yield return w;
            Stage stage = new Stage(Data.Stages[0]);
            // Begin is built by reflection from its type name with the stage as its only
            // constructor argument, then GoTo shows it over the stage.
            BaseGame.ScreenManager.GoTo(stage, (GameScreen)Activator.CreateInstance(typeof(Stage).Assembly.GetType("DalbeNix.Begin"), stage));
            foreach (int w in Settle(g, "Begin")) yield return w;
            foreach (int w in g.Click(Vector2.Zero)) yield return w;
            foreach (int w in Settle(g, "Stage")) yield return w;
        }

        static IEnumerable<int> OpenSelling(TestGame g)
        {
            // The space key opens the selling screen during play.
            return Open(g, () => g.Keys("space"), "Selling");
        }

        /// <summary>
        /// Does what opens the named screen, again if a stage tutorial that popped up took it.
        /// </summary>
        static IEnumerable<int> Open(TestGame g, Func<IEnumerable<int>> act, string name)
        {
            // Up to three tries: clear any tutorial, act, then wait up to 60 for the screen; a
            // tutorial that took the key or click causes another try.
            for (int i = 0; i < 3 && g.Screen(name) == null; i++)
            {
                foreach (int w in Dismiss(g)) yield return w;
                foreach (int w in act()) yield return w;
                foreach (int w in g.Until(() => g.Screen(name) != null, 60)) yield return w;
            }
            foreach (int w in Settle(g, name)) yield return w;
        }

        /// <summary>
        /// Lets the named screen fade in, clicks away the tutorials it shows, and checks it is on top.
        /// </summary>
        static IEnumerable<int> Settle(TestGame g, string name)
        {
            foreach (int w in g.Until(() => g.TopIs(name) || g.TopIs("TutorialScreen"))) yield return w;
            // 40 more lets a tutorial that opens just after the screen appear before Dismiss
            // looks.
            yield return 40;
            foreach (int w in Dismiss(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs(name))) yield return w;
            // The message names the screen actually on top, to show which one got in the way.
            Assert.True(g.TopIs(name), name + " is not on top but " + g.Top.GetType().Name);
        }

        static IEnumerable<int> Dismiss(TestGame g)
        {
            // Each click in the middle closes one tutorial; 30 lets the next one, if any, come up
            // before the loop checks again.
            while (g.TopIs("TutorialScreen"))
            {
                foreach (int w in g.Click(Vector2.Zero)) yield return w;
                yield return 30;
            }
        }

        static SellEntry Row(Selling sell, string name)
        {
            // First throws when no row has the name, failing the step.
            return sell.Grid.Items.First(e => e.Name == name);
        }

        static bool Inside(RectangleF outer, RectangleF inner)
        {
            // Edges count as inside, so a rectangle the same size as the outer one passes.
            return inner.Left >= outer.Left && inner.Right <= outer.Right && inner.Top >= outer.Top && inner.Bottom <= outer.Bottom;
        }

        static bool Inside(RectangleF outer, Vector2 point)
        {
            return point.X >= outer.Left && point.X <= outer.Right && point.Y >= outer.Top && point.Y <= outer.Bottom;
        }
    }
}
