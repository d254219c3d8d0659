using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>
        /// A first start on the stand-in's capable device: log, options, the splash and the
        /// Testing stage, which runs to its end and hands back to the main menu, where the profile
        /// creation screen opens because no profile exists.
        /// </summary>
        [Fact]
        public void FirstStartRunsTheTestingStageThenShowsTheMainMenuWithTheProfileCreationOnTop()
        {
            TestGame.FreshHome();
            bool testing = false, menu = false, addProfile = false, testingGone = false;
            TestGame.Run(g => Start(g, () => testing = g.Screen("Testing") != null, () =>
            {
                menu = g.Screen("MainMenu") != null;
                addProfile = g.TopIs("AddProfile");
                testingGone = g.Screen("Testing") == null;
            }));
            Assert.True(testing);
            Assert.True(menu);
            Assert.True(addProfile);
            Assert.True(testingGone);
            Assert.Contains("End Load", File.ReadAllText(Path.Combine(TestGame.Folder, "gamelog.txt")));
            Assert.True(File.Exists(DalbeNix.Options.Manager.Filepath));
        }

        static System.Collections.Generic.IEnumerable<int> Start(TestGame g, System.Action first, System.Action last)
        {
            first();
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            last();
        }
    }
}
