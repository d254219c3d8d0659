/*
 * Runs the one-time tutorials for the selling screen. Check is given the Selling screen. It shows
 * the stock-grid explanation once the grid has at least one item, and the selling-list explanation
 * once the sold list has one. Each shown step queues its scripts on a new TutorialScreen, adds it
 * to the screen manager, clears its flag and saves profiles.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public static class SellingTutorial
    {
        /// <summary>
        /// Three flags are created; Check reads slots 0 and 1.
        /// </summary>
        public static List<bool> Checks = new List<bool>();
        static SellingTutorial()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        public static void Check(Selling selling)
        {
            // Waits until the grid has an entry, because every script point is taken from
            // Items[0].
            if (Checks[0] == true && selling.Grid.Items.Count > 0)
            {
                TutorialScreen screen = new TutorialScreen();
                // The point is moved 70 right and 20 up from the name text. Later steps use
                // similar small offsets from their controls.
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(selling.Grid.Items[0].NameText.Position.X + 70, selling.Grid.Items[0].NameText.Position.Y - 20), "These are the animals and products you have.\nThe number shows how many you have."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(selling.Grid.Items[0].PriceText.Position.X - 20, selling.Grid.Items[0].PriceText.Position.Y - 20), "This is the item price."));
                screen.Scripts.Enqueue(new TutorialScript(selling.Grid.Items[0].ButtonOne.Position, "Click this button to add 1 of these items to the selling list."));
                screen.Scripts.Enqueue(new TutorialScript(selling.Grid.Items[0].ButtonAll.Position, "Click this button to add all of the items to the selling list."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
                BaseGame.Profiles.Save();
            }
            // Tested independently of the first block, so if both lists already have items, one
            // call queues two tutorial screens.
            if (Checks[1] == true && selling.Sold.Items.Count > 0)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(selling.Sold.Items[0].Rectangle.Left + 100, selling.Sold.Items[0].Rectangle.Center.Y - 20), "OK, you added an item to the selling list."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(selling.Sold.Items[0].ButtonCancel.Position.X - 10, selling.Sold.Items[0].ButtonCancel.Position.Y - 10), "Click the X to remove this item from the selling list."));
                screen.Scripts.Enqueue(new TutorialScript(selling.sellbutton.Position, "After you select the items you want to sell,\nclick the SELL button to sell them..."));
                screen.Scripts.Enqueue(new TutorialScript(selling.cancelbutton.Position, "or click the CANCEL button to cancel everything."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[1] = false;
                BaseGame.Profiles.Save();
            }
        }
    }
}
