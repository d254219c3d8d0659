/*
 * Drives the menu screens through TestGame step iterators that click, type and yield pauses. Most
 * tests wipe the home with FreshHome, then record each step's outcome in a `seen` list through
 * Note instead of asserting inside the iterator, and compare the whole list once Run returns; a
 * failed step shows up as "not ..." at its place in the order. Tests that change static options or
 * stage progress put them back in `finally`, and some run TestGame a second time through Once to
 * check what the next start reads back. The last test works on ProfileManager and FarmProfile in a
 * temporary folder, with no window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DalbeNix;
using Microsoft.Xna.Framework;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The menu jobs played in the window: profiles, options, credits and the window itself. Game
    /// state is static (Options keeps the config.ini of the first game run in the process), so
    /// each test puts back the options and progress it changed.
    /// </summary>
    public class MenuJobsTests
    {
        [Fact]
        public void ProfilesAreCreatedRefusedSwitchedDeletedAndTheLatestComesBackOnTheNextStart()
        {
            TestGame.FreshHome();
            // Outcome labels in the order Note adds them, checked as one list after the run.
            var seen = new List<string>();
            try
            {
                TestGame.Run(g => Profiles(g, seen));
                Assert.Equal(new[] { "cancel ignored", "farmer current, shown", "panel centred", "farmer refused",
                    "second current", "farmer current", "confirm asked", "second deleted" }, seen);
                // Cleared before the second run, so a True there can only come from the farmer
                // save written at the Profiles.Save call and loaded again on start.
                Data.Stages[0].Completed = false;
                // Once waits for MainMenu plus 30 more, then records the current profile's name
                // and whether stage 1 is completed.
                TestGame.Run(g => Once(g, () => seen.Add(BaseGame.Profiles.CurrentProfile.Name + " " + Data.Stages[0].Completed)));
                Assert.Equal("farmer True", seen.Last());
            }
            finally
            {
                // Stage progress is static, so it is cleared even when an assert throws.
                Data.Stages[0].Completed = false;
            }
        }

        static IEnumerable<int> Profiles(TestGame g, List<string> seen)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            // (100, 100) mirrors the Create point (-100, 100) used by Create; with no profile yet,
            // the AddProfile screen must stay and no .save file may appear.
            foreach (int w in g.Click(new Vector2(100, 100))) yield return w;
            yield return 30;
            Note(seen, g.TopIs("AddProfile") && Saves().Length == 0, "cancel ignored");
            foreach (int w in Create(g, "f a r m e r")) yield return w;
            // This button is read once and checked again after "second" is created, so it must be
            // the same object that shows the new current name.
            TextButton label = (TextButton)TestGame.Field(g.Screen("MainMenu"), "ProfileButton");
            Note(seen, g.TopIs("MainMenu") && Saves().SequenceEqual(new[] { "farmer.save" }) && label.Content.GetText() == "farmer", "farmer current, shown");

            foreach (int w in OpenList(g)) yield return w;
            MapSprite panel = ((Menu<ProfileButton>)TestGame.Field(g.Top, "profiles")).Sprites;
            // Screen coordinates here are centred on the window, so a panel centre X within one
            // unit of 0 means the list is centred horizontally.
            Note(seen, Math.Abs(panel.Rectangle.Center.X) < 1, "panel centred");
            // The list screen's own button leads back to AddProfile, where "farmer" is typed again
            // and must be refused because that name already exists.
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "button")).Position)) yield return w;
            yield return 40;
            foreach (int w in Create(g, "f a r m e r")) yield return w;
            Note(seen, g.TopIs("AddProfile") && Saves().Length == 1, "farmer refused");
            // Six BackSpaces erase the six letters of "farmer" still in the box after the refusal,
            // then "second" is typed.
            foreach (int w in Create(g, "BackSpace BackSpace BackSpace BackSpace BackSpace BackSpace s e c o n d")) yield return w;
            yield return 30;
            Note(seen, g.TopIs("MainMenu") && Saves().Length == 2 && label.Content.GetText() == "second", "second current");

            foreach (int w in OpenList(g)) yield return w;
            // Clicking a row's rectangle makes that profile current, and the list closes back to
            // MainMenu.
            foreach (int w in g.Click(Row(g, "farmer").Rectangle.Rectangle)) yield return w;
            yield return 40;
            Note(seen, g.TopIs("MainMenu") && BaseGame.Profiles.CurrentProfile.Name == "farmer", "farmer current");
            // A finished stage marks and saves the current profile (Stage.cs).
            Data.Stages[0].Completed = true;
            // Writes the current profile, which is farmer after the switch above, so the next
            // start loads it with stage 1 completed.
            BaseGame.Profiles.Save();

            foreach (int w in OpenList(g)) yield return w;
            // A row's own button asks before deleting, so both saves must still be on disk while
            // ConfirmScreen is up.
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(Row(g, "second"), "button")).Position)) yield return w;
            yield return 40;
            Note(seen, g.TopIs("ConfirmScreen") && Saves().Length == 2, "confirm asked");
            // (-80, 50) is the confirming button; afterwards only farmer.save remains, and the
            // manager holds one profile.
            foreach (int w in g.Click(new Vector2(-80, 50))) yield return w;
            yield return 40;
            Note(seen, Saves().SequenceEqual(new[] { "farmer.save" }) && BaseGame.Profiles.Profiles.Count == 1, "second deleted");
        }

        /// <summary>
        /// A null `keys` skips typing and presses Create on whatever the name box already holds;
        /// the 60 afterwards gives the next screen time to come up.
        /// </summary>
        static IEnumerable<int> Create(TestGame g, string keys)
        {
            if (keys != null)
            {
                foreach (int w in g.Keys(keys)) yield return w;
            }
            foreach (int w in g.Click(new Vector2(-100, 100))) yield return w;
            yield return 60;
        }

        static IEnumerable<int> OpenList(TestGame g)
        {
            // The label is taken from MainMenu by name, so this works even when another screen is
            // on top of it.
            Text label = ((TextButton)TestGame.Field(g.Screen("MainMenu"), "ProfileButton")).Content;
            foreach (int w in g.Click(label)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Profiles") && !g.Top.TransitioningIn)) yield return w;
        }

        static ProfileButton Row(TestGame g, string name)
        {
            // First throws when no row has the name, so a missing profile fails the step.
            return ((Menu<ProfileButton>)TestGame.Field(g.Top, "profiles")).list.Items.First(r => r.Profile.Name == name);
        }

        [Fact]
        public void OptionsSetVolumesFullScreenAndQualityKeepThemInConfigAndReadThemOnTheNextStart()
        {
            TestGame.FreshHome();
            var seen = new List<string>();
            try
            {
                TestGame.Run(g => OptionsSteps(g, seen));
                // Three clicks on the quality box give levels 1, 0, 1; the last full-screen toggle
                // leaves the window mode on when OK is pressed.
                Assert.Equal(new[] { "0.25 0.5 0.75", "windowed 1024x768", "full 1600x1200", "level 1", "level 0", "level 1", "ok" }, seen);
                // Only the config file is checked here: full screen off and quality off, as the
                // step list left them.
                string ini = File.ReadAllText(Options.Manager.Filepath);
                Assert.Contains("FullScreenActive=False", ini);
                Assert.Contains("HighQuality=False", ini);
                // The in-memory values are overwritten with others, so the second run's "0.25 0.5
                // 0.75 False 1024 level 1" can only come from config.ini.
                Options.Music.Value = Options.Nature.Value = Options.Effects.Value = 0;
                Options.HighQuality.Value = Options.FullScreenActive.Value = true;
                TestGame.Run(g => Once(g, () => seen.Add(Volumes() + " " + Options.FullScreenActive.Value + " " + g.GraphicsDevice.Viewport.Width + " level " + Textures.Base.Level)));
                Assert.Equal("0.25 0.5 0.75 False 1024 level 1", seen.Last());
            }
            finally
            {
                // The options are put back and saved, so later runs in the process start from them
                // and not from this test's choices.
                Options.Music.Value = 0.8f;
                Options.Nature.Value = Options.Effects.Value = 1;
                Options.HighQuality.Value = Options.FullScreenActive.Value = true;
                Options.Save();
            }
        }

        static IEnumerable<int> OptionsSteps(TestGame g, List<string> seen)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            // A profile must exist before MainMenu shows, so one is created with the box's default
            // contents.
            foreach (int w in Create(g, null)) yield return w;
            Text options = ((TextButton)TestGame.Field(g.Screen("MainMenu"), "ButtonOptions")).Content;
            foreach (int w in g.Click(options)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("OptionsMenu") && !g.Top.TransitioningIn)) yield return w;
            // Music, nature and effects bars are 300 wide, centred at y -5, 55 and 115.
            foreach (int w in g.Click(new Vector2(-75, -5))) yield return w;
            foreach (int w in g.Click(new Vector2(0, 55))) yield return w;
            foreach (int w in g.Click(new Vector2(75, 115))) yield return w;
            // Each bar runs from x -150 to 150, so clicks at -75, 0 and 75 fall at a quarter, a
            // half and three quarters, which Volumes rounds to 0.25 0.5 0.75.
            seen.Add(Volumes());
            // Full screen off shows the window tutorial once; a click closes it.
            foreach (int w in Toggle(g, new Vector2(-20, 180))) yield return w;
            seen.Add("windowed " + g.GraphicsDevice.Viewport.Width + "x" + g.GraphicsDevice.Viewport.Height);
            foreach (int w in g.Until(() => g.TopIs("TutorialScreen") && !g.Top.TransitioningIn)) yield return w;
            // A click far above the centre closes the window tutorial without landing on an
            // option.
            foreach (int w in g.Click(new Vector2(0, -400))) yield return w;
            foreach (int w in g.Until(() => g.TopIs("OptionsMenu"))) yield return w;
            // The second toggle at the same box turns full screen back on; the size read after it
            // is expected to be 1600x1200.
            foreach (int w in Toggle(g, new Vector2(-20, 180))) yield return w;
            seen.Add("full " + g.GraphicsDevice.Viewport.Width + "x" + g.GraphicsDevice.Viewport.Height);
            for (int i = 0; i < 3; i++)
            {
                // (-130, 180) is the quality box; the texture level is read 30 after each click.
                foreach (int w in Toggle(g, new Vector2(-130, 180))) yield return w;
                seen.Add("level " + Textures.Base.Level);
            }
            // Full screen is turned off again before OK at (0, 230), so the saved ini reads
            // FullScreenActive=False.
            foreach (int w in Toggle(g, new Vector2(-20, 180))) yield return w;
            foreach (int w in g.Click(new Vector2(0, 230))) yield return w;
            foreach (int w in g.Until(() => g.TopIs("MainMenu"))) yield return w;
            seen.Add("ok");
        }

        static IEnumerable<int> Toggle(TestGame g, Vector2 box)
        {
            foreach (int w in g.Click(box)) yield return w;
            yield return 30;
        }

        /// <summary>
        /// Values are rounded to two places because a click position gives a float that is only
        /// near a quarter.
        /// </summary>
        static string Volumes()
        {
            return Math.Round(Options.Music.Value, 2) + " " + Math.Round(Options.Nature.Value, 2) + " " + Math.Round(Options.Effects.Value, 2);
        }

        [Fact]
        public void CreditsShowTheirImagesOneAfterAnotherEachLeftWithAClickThenTheMenu()
        {
            TestGame.FreshHome();
            var seen = new List<string>();
            TestGame.Run(g => CreditsSteps(g, seen));
            Assert.Equal(new[] { "Story/credits", "Story/credits2", "MainMenu" }, seen);
        }

        static IEnumerable<int> CreditsSteps(TestGame g, List<string> seen)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            foreach (int w in Create(g, null)) yield return w;
            Text credits = ((TextButton)TestGame.Field(g.Screen("MainMenu"), "Credits")).Content;
            foreach (int w in g.Click(credits)) yield return w;
            for (int i = 0; i < 2; i++)
            {
                foreach (int w in g.Until(() => g.TopIs("SplashScreen") && !g.Top.TransitioningIn && !g.Top.Exiting)) yield return w;
                // The splash's background texture name tells which credits image is showing.
                seen.Add(((Sprite)TestGame.Field(g.Top, "Background")).Entry.Textures[0].Name);
                foreach (int w in g.Click(Vector2.Zero)) yield return w;
                // Waiting for Exiting keeps the next pass from reading the same splash again while
                // it fades out.
                foreach (int w in g.Until(() => g.Top.Exiting)) yield return w;
            }
            foreach (int w in g.Until(() => g.TopIs("MainMenu") && !g.Top.TransitioningIn)) yield return w;
            seen.Add(g.Top.GetType().Name);
        }

        [Fact]
        public void ResizingTheWindowLetterboxesReLaysTheScreensSavesTheSizeAndExitEndsTheProgram()
        {
            TestGame.FreshHome();
            var seen = new List<string>();
            try
            {
                TestGame.Run(g => WindowSteps(g, seen));
                Assert.Equal(new[] { "1820x1024 bars 2 screen 1820 play inside" }, seen);
                // Line endings are stripped so the check holds whether the ini was written with
                // CRLF or LF.
                Assert.Contains("[Windowed]\nWidth=1400\nHeight=600", File.ReadAllText(Options.Manager.Filepath).Replace("\r", ""));
            }
            finally
            {
                Options.FullScreenActive.Value = true;
                Options.WindowedWidth.Value = 1024;
                Options.WindowedHeight.Value = 768;
                Options.Save();
            }
        }

        static IEnumerable<int> WindowSteps(TestGame g, List<string> seen)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            foreach (int w in Create(g, null)) yield return w;
            // The window must be out of full screen before an outside tool can resize it.
            Options.SetFullScreen(false);
            yield return 10;
            // The game's window is named "Game"; 1400x600 is wider than 16:9, so bars show left
            // and right of the inner area.
            TestGame.Xdotool("search --name ^Game$ windowsize 1400 600");
            yield return 30;
            GameScreen menu = g.Screen("MainMenu");
            Text play = ((TextButton)TestGame.Field(menu, "ButtonArcade")).Content;
            // Records the inner area size, the letterbox count and the menu width, and whether the
            // Play text's left edge (position minus origin times scale) lies inside the menu's
            // rectangle.
            seen.Add(BaseGame.Resolution.Inner.Width + "x" + BaseGame.Resolution.Inner.Height + " bars " + BaseGame.Resolution.LetterBoxes.Count
                + " screen " + menu.Rectangle.Width + (play.Position.X - play.Origin.X * play.Scale >= menu.Rectangle.Left ? " play inside" : " play cut"));
            Text exit = ((TextButton)TestGame.Field(menu, "ButtonExit")).Content;
            foreach (int w in g.Click(exit)) yield return w;
            yield return 60;
            // Added only if the run keeps going 60 after Exit; the expected list lacks it, so Exit
            // must end the program first.
            seen.Add("still running after Exit");
        }

        /// <summary>
        /// The save and apply rule: a saved profile is stamped with the time and so is the one a
        /// later load makes current, and Apply gives back each stage's state and time and the
        /// tutorial flags; a new profile applies as all stages open and every tutorial on.
        /// </summary>
        [Fact]
        public void ASavedProfileIsTheLatestOnLoadAndAppliesItsProgressAndTutorialFlags()
        {
            // The game and textures are static and set up once per process, so each is made only
            // when still missing.
            if (BaseGame.Game == null)
            {
                BaseGame.Game = new Game();
            }
            if (Textures.Base == null)
            {
                Textures.Init();
            }
            // A unique temporary folder keeps these saves apart from the game's home and from
            // other runs.
            string folder = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var manager = new ProfileManager<FarmProfile>(folder, false, "*.save");
                manager.Add(new FarmProfile("old"));
                manager.Add(new FarmProfile("played"));
                // "played" is made current, so the progress and tutorial flag set below belong to
                // it when Save writes.
                manager.SetProfile(manager.Profiles[1]);
                Data.Stages[0].Gold = Data.Stages[0].Completed = true;
                Data.Stages[0].Time = 95;
                Data.Stages[1].Completed = true;
                Data.Stages[1].Time = 300;
                SellingTutorial.Checks[1] = false;
                manager.Save();

                // The in-memory state is reset, so the asserts after Apply can only pass from what
                // was read from disk.
                Data.Stages[0].Gold = Data.Stages[0].Completed = Data.Stages[1].Completed = false;
                SellingTutorial.Checks[1] = true;
                var loaded = new ProfileManager<FarmProfile>(folder, false, "*.save");
                loaded.Load();
                // A fresh manager over the same folder must pick "played" as current, since it was
                // stamped last.
                Assert.Equal("played", loaded.CurrentProfile.Name);
                loaded.CurrentProfile.Apply();
                Assert.True(Data.Stages[0].Gold && Data.Stages[0].Completed && Data.Stages[0].Time == 95);
                Assert.True(!Data.Stages[1].Gold && Data.Stages[1].Completed && Data.Stages[1].Time == 300);
                // Stage 3 was never marked, so it must come back not completed.
                Assert.False(Data.Stages[2].Completed);
                Assert.False(SellingTutorial.Checks[1]);

                // "old" was never played, so applying it sets stage 1 back to open with time 0 and
                // turns the selling tutorial flag back on.
                loaded.Profiles.First(p => p.Name == "old").Apply();
                Assert.True(!Data.Stages[0].Completed && Data.Stages[0].Time == 0 && SellingTutorial.Checks[1]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        static IEnumerable<int> Once(TestGame g, System.Action check)
        {
            foreach (int w in g.Until(() => g.Screen("MainMenu") != null)) yield return w;
            yield return 30;
            check();
        }

        static void Note(List<string> seen, bool happened, string what)
        {
            // A failed step is kept in the list as "not " plus its label, so the final comparison
            // shows which one failed.
            seen.Add(happened ? what : "not " + what);
        }

        static string[] Saves()
        {
            // Names are sorted, so the comparisons do not depend on the order the directory
            // returns files.
            return Directory.GetFiles(TestGame.Folder, "*.save").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }
    }
}
