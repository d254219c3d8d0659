/*
 * Holds one-time tutorial overlays for stages 2 to 7. Each class has a Checks flag list filled
 * with true by its static constructor, and a Check(Stage) that, when a flag is true, queues
 * TutorialScript steps pointing at the stage's goals, tools and plant menus. It then adds the
 * screen to BaseGame.ScreenManager and clears the flag. Some blocks wait for a condition, such as
 * a menu being open or a factory existing, and until then they leave their flag set and retry on
 * the next call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public static class StageTutorial2
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial2()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// Block 0 runs on the first call. It needs GoalsMenu item 0, Factories items 0 and 1, and
        /// AnimalMenu item 1 to exist.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                // The scripts appear in queue order, so the goal, storage, new-tool and wheat
                // steps form one sequence.
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "Now you need 11 pieces of wheat, but..."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[0].Rectangle.Center.X, stage.Factories.Items[0].Rectangle.Center.Y - 50), "As you can see your storage can only hold 10 products\nYou can either upgrade the storage by pressing the green button..."));
                screen.Scripts.Enqueue(new TutorialScript(stage.Factories.Items[1].Rectangle.Center, "Or you can Buy a new one by clicking on this Tool space.\nIt's always cheaper to buy a new one."));
                screen.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[1].Rectangle.Center, "This is Wheat.\nPlant it and then sell it to make money"));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
            // Waits until the Tools factory menu is active and its Sprites.Scale has reached at
            // least 1, so the positions read from its first list item come from the full-size
            // menu. If both blocks qualify, one call adds two screens.
            if (Checks[1] == true && stage.Tools.FactoryMenu.Active == true &&
                stage.Tools.FactoryMenu.Sprites.Scale >= 1)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Tools.FactoryMenu.list.Items[0].Rectangle.Left + 50f, stage.Tools.FactoryMenu.list.Items[0].Rectangle.Center.Y), "This is the Tools menu.\nFor now you can only buy a new storage."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Tools.FactoryMenu.list.Items[0].Rectangle.Left + 50f, stage.Tools.FactoryMenu.list.Items[0].Rectangle.Center.Y), "Time stops here so you can take your time to decide!"));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[1] = false;
            }

        }
    }
    public static class StageTutorial3
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial3()
        {
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// Block 0 shows the flour goal right away. Block 1 is retried on each call until its
        /// conditions hold.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "This is flour.\nYou have to use a Tool to make it.\nClick on a Tool space and buy a Flour Tool."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
            // Waits until stage.FactoryMenu is closed and one of the first three tool slots holds
            // a Factory. Slots are tested in order 0, 1, 2, and Items[2] is read only when slots 0
            // and 1 are not factories.
            if (Checks[1] == true && stage.FactoryMenu.Active == false)
            {
                if (stage.Factories.Items[0] is Factory || stage.Factories.Items[1] is Factory || stage.Factories.Items[2] is Factory)
                {
                    Factory factory = null;
                    if (stage.Factories.Items[0] is Factory)
                    {
                        factory = stage.Factories.Items[0] as Factory;
                    }
                    else if (stage.Factories.Items[1] is Factory)
                    {
                        factory = stage.Factories.Items[1] as Factory;
                    }
                    else if (stage.Factories.Items[2] is Factory)
                    {
                        factory = stage.Factories.Items[2] as Factory;
                    }
                    if (factory != null)
                    {
                        TutorialScreen screen = new TutorialScreen();
                        screen.Scripts.Enqueue(new TutorialScript(factory.Rectangle.Center, "This is the Flour Tool.\nIt uses wheat and makes flour.\nIf you have wheat in your storage,\nClick on the Flour Tool to make flour."));
                        BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                        // The flag is cleared only inside this branch, so while no Factory is
                        // found the check runs again on later calls.
                        Checks[1] = false;
                    }
                }
            }
        }
    }
    public static class StageTutorial4
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial4()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// Only block 0 is used. It also moves the recorded mouse position and feeds input to menus
        /// while it builds the queue.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                // Sets BaseGame.MousePosition to the first goal's centre and calls
                // GoalsMenu.HandleInput, so the goals menu handles input as if the mouse were
                // hovering there before the tutorial opens.
                BaseGame.MousePosition = stage.GoalsMenu.list.Items[0].Rectangle.Center;
                stage.GoalsMenu.HandleInput();
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "This stage has 2 goals.\nHover your mouse over them\nto see how each product is made."));
                // The next four steps all point near tool slot 1, moved 50 down, or 20 left and 50
                // up for the level circle.
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[1].Rectangle.Center.X, stage.Factories.Items[1].Rectangle.Center.Y + 50), "You can upgrade a Tool by clicking the green button.\nWhen you upgrade a production tool,\nit can make more than one product at a time."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[1].Rectangle.Center.X, stage.Factories.Items[1].Rectangle.Center.Y + 50), "For example,\na level 2 Flour Tool can make up to 2 pieces of flour.\nIf you have 2 pieces of wheat it will make 2 pieces of flour\notherwise it will make 1 piece of flour."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[1].Rectangle.Center.X - 20, stage.Factories.Items[1].Rectangle.Center.Y - 50), "The level of the Tool is shown on the blue circle."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[1].Rectangle.Center.X, stage.Factories.Items[1].Rectangle.Center.Y + 50), "To delete a Tool click the red X button.\nYou can delete storages only if they are empty."));
                // The same hover setup for the plant menu, this time through BaseGame.MousePoint.
                // The casts truncate the centre, so (120.7, 45.2) becomes (120, 45). It runs now,
                // not when the later steps appear.
                BaseGame.MousePoint = new Point((int)stage.AnimalMenu.list.Items[1].Rectangle.Center.X, (int)stage.AnimalMenu.list.Items[1].Rectangle.Center.Y);
                stage.AnimalMenu.HandleInput();
                screen.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[1].Rectangle.Center, "The same goes for plants. The blue circle shows the level."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.AnimalMenu.list.Items[1].Rectangle.Center.X, stage.AnimalMenu.list.Items[1].Rectangle.Center.Y + 50), "The green button upgrades the plant.\nA level 2 plant will produce 2 products\nand cost less than the price of 2 plants."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
        }
    }
    public static class StageTutorial5
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial5()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// Needs AnimalMenu item 1 and Factories items 1 and 2. The steps follow the bread chain:
        /// goal, wheat, Flour Tool, Bread Tool.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "OK, now we are getting into more advanced products.\nBread is made by flour, but flour is made by wheat."));
                screen.Scripts.Enqueue(new TutorialScript(stage.AnimalMenu.list.Items[1].Rectangle.Center, "So you need to plant wheat..."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[1].Rectangle.Center.X, stage.Factories.Items[1].Rectangle.Center.Y), "Make flour with the Flour Tool."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(stage.Factories.Items[2].Rectangle.Center.X, stage.Factories.Items[2].Rectangle.Center.Y), "And then make Bread with the Bread Tool."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
        }
    }
    public static class StageTutorial6
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial6()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// One step pointing at the first goal. Only slot 0 of Checks is read.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "Pasta. It's made by flour and eggs.\nSo you need 2 products to make 1 piece of pasta."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
        }
    }
    public static class StageTutorial7
    {
        public static List<bool> Checks = new List<bool>();
        static StageTutorial7()
        {
            Checks.Add(true);
            Checks.Add(true);
            Checks.Add(true);
        }
        /// <summary>
        /// Two steps, both pointing at the first goal's centre, shown one after the other from one
        /// screen.
        /// </summary>
        public static void Check(Stage stage)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "OK, you are now what I call an Expert Farmer.\nSo here's your final test."));
                screen.Scripts.Enqueue(new TutorialScript(stage.GoalsMenu.list.Items[0].Rectangle.Center, "I am giving you 300 coins.\nTurn them into 1500!!!"));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
            }
        }
    }
}
