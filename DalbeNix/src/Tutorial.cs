/*
 * Shows one-time tutorial popups during a stage, each triggered when the stage reaches a matching
 * state. StageTutorial1.Check takes the current Stage. For each flag in Checks that is still true
 * and whose condition holds, it fills a new TutorialScreen with steps pointing at stage elements,
 * adds the screen to the screen manager and clears the flag. Several popups can be added in one
 * call. Checks is static, so it is shared by every call rather than kept per stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public class Tutorial
    {
        public Tutorial()
        {
        }
    }

    public static class StageTutorial1
    {
        /// <summary>
        /// One flag per tip, all true at start; a false flag means that tip has been shown. Check
        /// reads indexes 0, 2, 3, 4 and 5.
        /// </summary>
        public static List<bool> Checks;

        static StageTutorial1()
        {
            Checks = new List<bool>();
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }

        /// <summary>
        /// Each block tests its flag first and clears it only after adding a screen, so a tip whose
        /// condition is not yet met is tried again on the next call.
        /// </summary>
        public static void Check(Stage stage)
        {
            TutorialScreen tutorial;

            // The intro has no condition beyond its flag, so it appears on the first call. It
            // indexes the first goal, the first three AnimalMenu items and the first factory, so
            // those lists must already hold that many entries.
            if (Checks[0])
            {
                tutorial = new TutorialScreen();
                tutorial.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center,
                    "Complete these Goals and you complete the stage.\n" +
                    "If you complete the stage before the gold timer ends, you get a Gold Star."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.MoneyNum.Position,
                    "Here is your money and..."));
                // The point is the food sprite's X plus half its frame width, less 30, and its Y
                // less the frame height, plus 20. For food at (100, 300) with a 60 by 40 frame,
                // the point is (100 + 30 - 30, 300 - 40 + 20) = (100, 280).
                tutorial.Scripts.Enqueue(new TutorialScript(new Vector2(stage.food.Position.X + stage.food.currentrect.Width / 2 - 30, stage.food.Position.Y - stage.food.currentrect.Height + 20),
                    "Here is your food."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[0].Rectangle.Center,
                    "Click here to buy and plant Quality Grass that makes your animals produce."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[1].Rectangle.Center,
                    "Click here to buy an animal.\n" +
                    "Chickens produce eggs.\n" +
                    "The green circle shows how many animals you have."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[2].Rectangle.Center,
                    "Hedgehogs gather items.\n" +
                    "Hedgehog's price goes up the more you buy."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.Factories.Items[0].Rectangle.Center,
                    "Here's Storage.\n" +
                    "These numbers above show you how much space is used.\n" +
                    "Click on it to sell items."));
                // Steps are enqueued before AddScreen, since TutorialScreen shows its first step
                // in Activate.
                BaseGame.ScreenManager.AddScreen(tutorial, PlayerIndex.One);
                Checks[0] = false;
            }

            if (Checks[2])
            {
                bool found = false;
                Plant plant = null;

                // Finds the first plant that is Thirsty. Nothing is shown while no plant is thirsty,
                // and the flag stays set so the check runs again next time.
                foreach (Listed listed in stage.Plants.Items)
                {
                    if (listed is Plant)
                    {
                        plant = listed as Plant;
                        if (plant.Thirsty)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    tutorial = new TutorialScreen();
                    // Both steps aim 50 left of and 50 above the plant's centre, the same offset
                    // the bloom tip uses.
                    tutorial.Scripts.Enqueue(new TutorialScript(new Vector2(plant.Rectangle.Center.X - 50, plant.Rectangle.Center.Y - 50),
                        "This plant needs watering.\n" +
                        "You will know this by the water drop icon.\n" +
                        "Also the plant will start turning red.\n" +
                        "Click on it to water it."));
                    tutorial.Scripts.Enqueue(new TutorialScript(new Vector2(plant.Rectangle.Center.X - 50, plant.Rectangle.Center.Y - 50),
                        "If you don't water it in time\n" +
                        "it will turn black and die.\n" +
                        "You don't need to water plants when it's raining."));
                    BaseGame.ScreenManager.AddScreen(tutorial, PlayerIndex.One);
                    Checks[2] = false;
                }
            }

            // Uses the same search as the thirsty tip, looking for the first plant in Bloom; the
            // flag stays set until such a plant is found.
            if (Checks[3])
            {
                bool found = false;
                Plant plant = null;

                foreach (Listed listed in stage.Plants.Items)
                {
                    if (listed is Plant)
                    {
                        plant = listed as Plant;
                        if (plant.Bloom)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    tutorial = new TutorialScreen();
                    tutorial.Scripts.Enqueue(new TutorialScript(new Vector2(plant.Rectangle.Center.X - 50, plant.Rectangle.Center.Y - 50),
                        "This plant has grown!\n" +
                        "The yellow circle shows you that it's ready to harvest\n" +
                        "and the number tells you how many products you get.\n" +
                        "Click on it to harvest the products."));
                    BaseGame.ScreenManager.AddScreen(tutorial, PlayerIndex.One);
                    Checks[3] = false;
                }
            }

            // Looks only at the first animal in stage.Animals, and fires once its sprite position,
            // truncated to whole pixels, is inside the current layout's Pen rectangle; while the
            // animal is elsewhere the flag stays set.
            if (Checks[4] && stage.Animals.Count > 0)
            {
                if (Layouts.Current.Pen.Rectangle.Contains(new Point((int)stage.Animals[0].Sprites.Position.X, (int)stage.Animals[0].Sprites.Position.Y)))
                {
                    tutorial = new TutorialScreen();
                    tutorial.Scripts.Enqueue(new TutorialScript(stage.Animals[0].Sprites.Position,
                        "Animals eat often.\n" +
                        "If they don't eat they will not produce.\n" +
                        "If you don't feed them for long they will die.\n" +
                        "Hungry animals turn dark over time."));
                    BaseGame.ScreenManager.AddScreen(tutorial, PlayerIndex.One);
                    Checks[4] = false;
                }
            }

            // Fires as soon as any product exists and points both steps at the first one in
            // stage.Products.
            if (Checks[5] && stage.Products.Count > 0)
            {
                tutorial = new TutorialScreen();
                tutorial.Scripts.Enqueue(new TutorialScript(stage.Products[0].Sprite.Position,
                    "This animal has just produced.\n" +
                    "This is an egg, click on it to take it to the storage.\n" +
                    "You can then sell it by clicking the storage."));
                tutorial.Scripts.Enqueue(new TutorialScript(stage.Products[0].Sprite.Position,
                    "If you take too long to gather it, it will vanish."));
                BaseGame.ScreenManager.AddScreen(tutorial, PlayerIndex.One);
                Checks[5] = false;
            }
        }
    }
}
