using System.Collections.Generic;
using System.IO;
using DalbeNix;
using Microsoft.Xna.Framework;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The map (Play, its stage buttons, the map tutorial, Back, a stage's story and Begin screen)
    /// and finishing a stage (Completed, the gold star, the profile's record, the map after),
    /// played in the window.
    /// </summary>
    public class MapJobsTests
    {
        [Fact]
        public void PlayOpensTheMapWhereStagesOpenInTurnAndAStageStartsThroughItsStoryAndBegin()
        {
            TestGame.FreshHome();
            TestGame.Run(g => MapSteps(g));
        }

        static IEnumerable<int> MapSteps(TestGame g)
        {
            foreach (int w in ProfileAndPlay(g)) yield return w;
            // A new profile has the map tutorial's flag on: it shows once and the flag goes off.
            Assert.True(g.TopIs("TutorialScreen"));
            Assert.False(MapTutorial.Checks[0]);
            foreach (int w in CloseTutorials(g)) yield return w;
            Map map = (Map)g.Top;
            Assert.Equal(8, map.list.Items.Count);
            Assert.True(map.list.Items[0].Unlocked);
            Assert.False(map.list.Items[1].Unlocked);
            Assert.True(map.list.Items[0].Stages[0].Button.Active);
            Assert.False(map.list.Items[0].Stages[1].Button.Active);

            foreach (int w in g.Click(((SpriteButton)TestGame.Field(map, "BackButton")).Position)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("MainMenu"))) yield return w;
            Assert.Null(g.Screen("Map"));

            foreach (int w in Play(g)) yield return w;
            yield return 30;
            Assert.True(g.TopIs("Map"));
            map = (Map)g.Top;
            foreach (int w in g.Click(map.list.Items[0].Stages[0].Button.Position)) yield return w;
            // Stage 1 has a story picture, then the Begin screen lists its goal.
            foreach (int w in g.Until(() => g.TopIs("SplashScreen"))) yield return w;
            Assert.True(g.TopIs("SplashScreen"));
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Begin"))) yield return w;
            GameScreen begin = g.Top;
            IList<Goal> goals = ((LineGrid<Goal>)TestGame.Field(begin, "Goals")).Items;
            Assert.Same(Data.Egg, Assert.Single(goals).Condition.Item);
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Stage") || g.TopIs("TutorialScreen"))) yield return w;
            Assert.Same(Data.Stages[0], ((Stage)g.Screen("Stage")).Entry);
            // Begin, once gone, has let go of the flower textures it loaded.
            foreach (int w in g.Until(() => g.Screen("Begin") == null)) yield return w;
            Assert.Empty((System.Collections.ICollection)TestGame.Field(TestGame.Field(begin, "content"), "loaded"));
        }

        [Fact]
        public void FinishingAStageShowsCompletedAndTheGoldStarMarksAndSavesItAndTheMapShowsIt()
        {
            TestGame.FreshHome();
            TestGame.Run(g => FinishSteps(g));
        }

        static IEnumerable<int> FinishSteps(TestGame g)
        {
            foreach (int w in ProfileAndPlay(g)) yield return w;
            foreach (int w in CloseTutorials(g)) yield return w;
            Map map = (Map)g.Top;
            foreach (int w in g.Click(map.list.Items[0].Stages[0].Button.Position)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("SplashScreen"))) yield return w;
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Begin"))) yield return w;
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Stage") || g.TopIs("TutorialScreen"))) yield return w;
            foreach (int w in CloseTutorials(g)) yield return w;
            Stage stage = (Stage)g.Top;

            // Stage 1's goal is five eggs; laying and picking them up takes minutes of play, so the
            // count is raised in Data's own product entry, one short of the goal first.
            Data.Egg.Count = 4;
            yield return 30;
            Assert.Null(g.Screen("Completed"));
            Data.Egg.Count = 5;
            foreach (int w in g.Until(() => g.Screen("Completed") != null)) yield return w;
            float time = stage.AnimationManager.Current;
            Assert.True(time < stage.Entry.TimeGold);
            GameScreen completed = g.Screen("Completed");
            Assert.True((bool)TestGame.Field(completed, "Gold"));
            Assert.True(completed.Rectangle.Contains(((Sprite)TestGame.Field(completed, "Star")).Position));
            Assert.True(Data.Stages[0].Completed && Data.Stages[0].Gold);
            Assert.Equal((int)time, Data.Stages[0].Time);
            Assert.Contains("1 - Stage 1\nGold\n" + (int)time, Saved());
            foreach (int w in g.Until(() => g.Screen("GoldStar") != null)) yield return w;
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Completed"))) yield return w;
            foreach (int w in ClickWhenStill(g)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("Map"))) yield return w;
            yield return 10;
            Assert.Null(g.Screen("Stage"));
            Assert.Equal(1, Data.Stars);
            Assert.True(map.list.Items[0].Stages[1].Button.Active);
            Assert.False(map.list.Items[0].Stages[2].Button.Active);

            // A stage of two goals finishes only when both are met, and past its gold time
            // (the stage's clock moved on as if played that long) without the star.
            Stage two = new Stage(Data.Stages[3]);
            g.Screens.AddScreen(two, PlayerIndex.One);
            foreach (int w in CloseTutorials(g)) yield return w;
            two.AnimationManager.Current = two.Entry.TimeGold + 2;
            Data.Egg.Count = 5;
            yield return 30;
            Assert.Null(g.Screen("Completed"));
            Data.Flour.Count = 15;
            foreach (int w in g.Until(() => g.Screen("Completed") != null)) yield return w;
            Assert.False((bool)TestGame.Field(g.Screen("Completed"), "Gold"));
            Assert.True(two.Entry.Completed);
            Assert.False(two.Entry.Gold);
            Assert.Contains("4 - Stage 6\nCompleted\n", Saved());
            yield return 150;
            Assert.Null(g.Screen("GoldStar"));
        }

        [Fact]
        public void AProfileWritesEachStagesResultAndApplyReadsItBack()
        {
            // Data holds Textures entries, which need a Game for their content (as in DataModelTests).
            if (BaseGame.Game == null)
            {
                BaseGame.Game = new Game();
            }
            if (Textures.Base == null)
            {
                Textures.Init();
            }
            string folder = Path.Combine(Path.GetTempPath(), "profile-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            StageEntry gold = Data.Stages[0], completed = Data.Stages[1], open = Data.Stages[2];
            try
            {
                Mark(gold, true, true, 80);
                Mark(completed, true, false, 200);
                Mark(open, false, false, 0);
                MapTutorial.Checks[0] = false;
                new FarmProfile("Rules").Save(folder);

                Mark(gold, false, false, 0);
                Mark(completed, false, false, 0);
                Mark(open, true, true, 5);
                MapTutorial.Checks[0] = true;
                FarmProfile profile = new FarmProfile();
                profile.Load(Path.Combine(folder, "Rules.save"));
                profile.Apply();

                Assert.True(gold.Completed && gold.Gold);
                Assert.Equal(80, gold.Time);
                Assert.True(completed.Completed && !completed.Gold);
                Assert.Equal(200, completed.Time);
                Assert.False(open.Completed || open.Gold);
                Assert.Equal(0, open.Time);
                Assert.False(MapTutorial.Checks[0]);
            }
            finally
            {
                foreach (StageEntry stage in new[] { gold, completed, open })
                {
                    Mark(stage, false, false, 0);
                }
                MapTutorial.Checks[0] = true;
                Directory.Delete(folder, true);
            }
        }

        static void Mark(StageEntry stage, bool completed, bool gold, int time)
        {
            stage.Completed = completed;
            stage.Gold = gold;
            stage.Time = time;
        }

        static string Saved()
        {
            return string.Join("\n", File.ReadAllLines(Path.Combine(TestGame.Folder, "Bob.save")));
        }

        /// <summary>
        /// Types a name into the profile creation screen, presses Create, then Play.
        /// </summary>
        static IEnumerable<int> ProfileAndPlay(TestGame g)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            foreach (int w in g.Keys("B o b")) yield return w;
            foreach (int w in g.Click(((SpriteButton)TestGame.Field(g.Top, "yesbutton")).Position)) yield return w;
            foreach (int w in g.Until(() => g.TopIs("MainMenu"))) yield return w;
            foreach (int w in Play(g)) yield return w;
        }

        static IEnumerable<int> Play(TestGame g)
        {
            foreach (int w in g.Until(() => g.TopIs("MainMenu") && !g.Top.TransitionInOut.Moving)) yield return w;
            Text play = ((TextButton)TestGame.Field(g.Top, "ButtonArcade")).Content;
            foreach (int w in g.Click(play)) yield return w;
            foreach (int w in g.Until(() => g.Screen("Map") != null)) yield return w;
            // Off the map's left edge, where the pointer would scroll it.
            g.MoveTo(Vector2.Zero);
            foreach (int w in g.Until(() => !g.Screen("Map").TransitionInOut.Moving)) yield return w;
            yield return 10;
        }

        /// <summary>
        /// Clicks through the tutorial screens a stage or the map puts up on its first updates.
        /// </summary>
        static IEnumerable<int> CloseTutorials(TestGame g)
        {
            yield return 5;
            while (g.TopIs("TutorialScreen"))
            {
                if (g.Top.Exiting || g.Top.TransitionInOut.Moving)
                {
                    yield return 1;
                    continue;
                }
                foreach (int w in g.Click(Vector2.Zero)) yield return w;
            }
        }

        /// <summary>
        /// Clicks the middle of the window once the top screen has faded in (clicks during a fade
        /// are ignored by several screens).
        /// </summary>
        static IEnumerable<int> ClickWhenStill(TestGame g)
        {
            foreach (int w in g.Until(() => !g.Top.TransitionInOut.Moving)) yield return w;
            foreach (int w in g.Click(Vector2.Zero)) yield return w;
        }
    }
}
