using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using SymeMex;

namespace Tests
{
    /// <summary>
    /// Runs DalbeNix.Game1, the class Program.Main runs behind its launcher-key check, in its
    /// window under Xvfb. ApplicationData points at a folder of the test's own, and a script of the
    /// test's steps runs between frames: each value it yields is the number of frames to let pass
    /// before the next step. The mouse and keyboard are driven with xdotool, as a user would.
    /// </summary>
    public class TestGame : DalbeNix.Game1
    {
        IEnumerator<int> script;
        int wait;
        public int Frames;

        public static string Home;

        /// <summary>
        /// The game's own folder under ApplicationData: the one it writes gamelog.txt in when it starts.
        /// </summary>
        public static string Folder
        {
            get { return Path.GetDirectoryName(Directory.GetFiles(Home, "gamelog.txt", SearchOption.AllDirectories)[0]); }
        }

        /// <summary>
        /// A new, empty ApplicationData (and settings) folder for the next run.
        /// </summary>
        public static void FreshHome()
        {
            Home = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
            // Options fixes its file's path once a process, in the first home: a fresh start has
            // no options file.
            File.Delete(DalbeNix.Options.Manager.Filepath);
        }

        public static void Run(Func<TestGame, IEnumerable<int>> steps)
        {
            if (Home == null)
            {
                FreshHome();
            }
            using (TestGame game = new TestGame())
            {
                game.script = steps(game).GetEnumerator();
                game.Run();
            }
        }

        /// <summary>
        /// A click that ends the game (Exit) is pressed on its last frame and never released. The
        /// button is let go here, while the window still takes the release: Windows Forms keeps the
        /// buttons it last saw for the whole process, and the next run would start with the
        /// button down and lose its first click.
        /// </summary>
        protected override void UnloadContent()
        {
            base.UnloadContent();
            if ((Control.MouseButtons & MouseButtons.Left) != 0)
            {
                Xdotool("mouseup 1");
                for (int i = 0; i < 100 && (Control.MouseButtons & MouseButtons.Left) != 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Frames++;
            if (wait-- > 0)
            {
                return;
            }
            if (script.MoveNext())
            {
                wait = script.Current;
            }
            else
            {
                Exit();
            }
        }

        public ScreenManager Screens { get { return BaseGame.ScreenManager; } }

        /// <summary>
        /// The topmost screen whose class has the given name (some are internal to the game), or null.
        /// </summary>
        public GameScreen Screen(string name)
        {
            GameScreen[] all = Screens.GetScreens();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                if (all[i].GetType().Name == name)
                {
                    return all[i];
                }
            }
            return null;
        }

        public bool TopIs(string name)
        {
            return Top.GetType().Name == name;
        }

        public GameScreen Top { get { GameScreen[] all = Screens.GetScreens(); return all[all.Length - 1]; } }

        /// <summary>
        /// Yields frame counts until the condition holds (or the frames run out).
        /// </summary>
        public IEnumerable<int> Until(Func<bool> condition, int frames = 1200)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                yield return 0;
            }
        }

        /// <summary>
        /// Moves the pointer to a point in world units (the units BaseGame.MousePosition is in).
        /// </summary>
        public void MoveTo(Vector2 world)
        {
            Vector2 client = Vector2.Transform(world, BaseGame.Camera.GetTransform());
            Form form = (Form)Control.FromHandle(Window.Handle);
            System.Drawing.Point screen = form.PointToScreen(new System.Drawing.Point((int)client.X, (int)client.Y));
            Xdotool("mousemove " + screen.X + " " + screen.Y);
        }

        /// <summary>
        /// Moves the pointer to a point in world units and clicks the left button there, pressed
        /// and released on separate frames.
        /// </summary>
        public IEnumerable<int> Click(Vector2 world)
        {
            MoveTo(world);
            yield return 3;
            Xdotool("mousedown 1");
            yield return 3;
            Xdotool("mouseup 1");
            yield return 3;
        }

        public IEnumerable<int> Click(Rectangle world)
        {
            return Click(new Vector2(world.Center.X, world.Center.Y));
        }

        /// <summary>
        /// Clicks the middle of a text, wherever its origin hangs it from.
        /// </summary>
        public IEnumerable<int> Click(Text text)
        {
            return Click(new Vector2(text.Position.X + (text.Width / 2f - text.Origin.X) * text.Scale, text.Position.Y + (text.Height / 2f - text.Origin.Y) * text.Scale));
        }

        /// <summary>
        /// A field of a screen or item that the game keeps private (the buttons a user clicks).
        /// </summary>
        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return f.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Presses keys in the game's window, e.g. "Escape" or "a b c".
        /// </summary>
        public IEnumerable<int> Keys(string keys)
        {
            foreach (string key in keys.Split(' '))
            {
                Xdotool("keydown " + key);
                yield return 3;
                Xdotool("keyup " + key);
                yield return 3;
            }
        }

        public static void Xdotool(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }
    }
}
