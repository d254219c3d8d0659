using System.IO;
using System.Linq;
using DalbeNix;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheMainMenuWithTheProfileCreationOnTop()
        {
            TestGame.FreshHome();
            bool menu = false, addProfile = false;
            TestGame.Run(g => Start(g, () =>
            {
                menu = g.Screen("MainMenu") != null;
                addProfile = g.TopIs("AddProfile");
            }));
            Assert.True(menu);
            Assert.True(addProfile);
            Assert.Contains("End Load", File.ReadAllText(Path.Combine(TestGame.Folder, "gamelog.txt")));
            Assert.True(File.Exists(Path.Combine(TestGame.Folder, "config.ini")));
        }

        static System.Collections.Generic.IEnumerable<int> Start(TestGame g, System.Action check)
        {
            foreach (int w in g.Until(() => g.TopIs("AddProfile"))) yield return w;
            yield return 30;
            check();
        }
    }
}
