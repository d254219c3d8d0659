/*
 * Shows one-time tutorial overlays for the map screen and for the windowed-mode control. Each
 * static class keeps a Checks list of flags that its static constructor fills with true. A Check
 * method tests its flag, queues TutorialScript steps on a new TutorialScreen, adds that screen
 * through BaseGame.ScreenManager, clears the flag and calls BaseGame.Profiles.Save. Once a flag is
 * false, later calls do nothing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public static class MapTutorial
    {
        /// <summary>
        /// One flag per tutorial step, true while the step is still to be shown. Check reads slot 0
        /// directly, so the list must still hold that slot when Check runs.
        /// </summary>
        public static List<bool> Checks = new List<bool>();
        static MapTutorial()
        {
            Checks.Add(true);
        }
        /// <summary>
        /// Reads map.list.Items[0].Stages[0], so the map needs at least one area with at least one
        /// stage. The steps are shown in the order they are enqueued.
        /// </summary>
        public static void Check(Map map)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(map.list.Items[0].Stages[0].Button.Position, "Here's the map.\nAnd this is the first stage.\nMore stages will unlock as you complete stages."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(0, map.Rectangle.Top), "These are your Gold Stars.\nComplete a stage within the time limit\nto get one."));
                // This step and the next use the same point, the map's right edge moved 100 pixels
                // left, at y = 0.
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(map.Rectangle.Right - 100, 0), "The next area is dark,\nit will unlock when you get 2 Gold Stars."));
                screen.Scripts.Enqueue(new TutorialScript(new Vector2(map.Rectangle.Right - 100, 0), "To see the next areas move your mouse to the right edge of the screen."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
                BaseGame.Profiles.Save();
            }
        }
    }
    public static class WindowTutorial
    {
        public static List<bool> Checks = new List<bool>();
        static WindowTutorial()
        {
            Checks.Add(true);
        }
        /// <summary>
        /// Both overloads share Checks[0]. Whichever one runs first, from Pause or from
        /// OptionsMenu, shows the windowed-mode tip, and the other then does nothing.
        /// </summary>
        public static void Check(Pause pause)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(pause.FullScreen.Position, "This is Windowed Mode.\nYou can resize the window\nto the size you want.\nYou can even maximize it."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
                BaseGame.Profiles.Save();
            }
        }
        public static void Check(OptionsMenu options)
        {
            if (Checks[0] == true)
            {
                TutorialScreen screen = new TutorialScreen();
                screen.Scripts.Enqueue(new TutorialScript(options.FullScreen.Position, "This is Windowed Mode.\nYou can resize the window\nto the size you want.\nYou can even maximize it."));
                BaseGame.ScreenManager.AddScreen(screen, PlayerIndex.One);
                Checks[0] = false;
                BaseGame.Profiles.Save();
            }
        }
    }
}
