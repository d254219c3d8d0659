/*
 * Holds the game's settings as static INI entries backed by a config.ini under the user's
 * application-data folder. The static constructor registers five sections and their entries with
 * defaults, so every field is usable before Load runs. Load reads the file only if it exists.
 * Apply pushes the stored resolution to BaseGame.Resolution, and SetFullScreen changes the flag,
 * applies it and saves. Save creates the file first when it is missing, then writes through the
 * IniManager.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using SymeMex;

namespace DalbeNix
{
    public static class Options
    {
        public static IniManager Manager;
        public static IniCollection FullScreen;
        public static IniCollection Windowed;
        public static IniCollection Sound;
        public static IniCollection Performance;
        public static IniCollection Overrides;

        public static IniBoolEntry FullScreenActive;
        public static IniIntEntry FullWidth;
        public static IniIntEntry FullHeight;
        public static IniIntEntry WindowedWidth;
        public static IniIntEntry WindowedHeight;

        public static IniFloatEntry Music;
        public static IniFloatEntry Nature;
        public static IniFloatEntry Effects;

        public static IniBoolEntry HighQuality;

        public static IniBoolEntry OverridePixelShaderSupport;
        public static IniBoolEntry SupportsPixelShader;
        public static IniBoolEntry Override2048TexturesSupport;
        public static IniBoolEntry Supports2048Textures;
        public static IniBoolEntry OverrideHasEnoughMemory;
        public static IniBoolEntry HasEnoughMemory;

        /// <summary>
        /// Each entry is created with its default and added to its section. When no file exists,
        /// Load skips reading, so these defaults stand: for example, a 1024 by 768 window and music
        /// at 0.8.
        /// </summary>
        static Options()
        {
            Manager = new IniManager(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\FarmFables\config.ini");
            FullScreen = Manager.AddCollection(new IniCollection("FullScreen"));
            Windowed = Manager.AddCollection(new IniCollection("Windowed"));
            Sound = Manager.AddCollection(new IniCollection("Sound"));
            Performance = Manager.AddCollection(new IniCollection("Performance"));
            Overrides = Manager.AddCollection(new IniCollection("Overrides"));

            FullScreenActive = FullScreen.AddEntry(new IniBoolEntry("FullScreenActive", false));
            FullWidth = FullScreen.AddEntry(new IniIntEntry("Width", 1024));
            FullHeight = FullScreen.AddEntry(new IniIntEntry("Height", 768));
            WindowedWidth = Windowed.AddEntry(new IniIntEntry("Width", 1024));
            WindowedHeight = Windowed.AddEntry(new IniIntEntry("Height", 768));

            Music = Sound.AddEntry(new IniFloatEntry("Music", 0.8f));
            Nature = Sound.AddEntry(new IniFloatEntry("Nature", 1f));
            Effects = Sound.AddEntry(new IniFloatEntry("Effects", 1f));

            HighQuality = Performance.AddEntry(new IniBoolEntry("HighQuality", true));

            OverridePixelShaderSupport = Overrides.AddEntry(new IniBoolEntry("OverridePixelShaderSupport", false));
            SupportsPixelShader = Overrides.AddEntry(new IniBoolEntry("SupportsPixelShader", true));
            Override2048TexturesSupport = Overrides.AddEntry(new IniBoolEntry("Override2048TexturesSupport", false));
            Supports2048Textures = Overrides.AddEntry(new IniBoolEntry("Supports2048Textures", true));
            OverrideHasEnoughMemory = Overrides.AddEntry(new IniBoolEntry("OverrideHasEnoughMemory", false));
            HasEnoughMemory = Overrides.AddEntry(new IniBoolEntry("HasEnoughMemory", true));
        }

        /// <summary>
        /// This method is empty, but calling it forces the static constructor to run, which builds
        /// the manager and all entries.
        /// </summary>
        public static void Init()
        {
        }

        public static void SetFullScreen(bool fullscreen)
        {
            FullScreenActive.Value = fullscreen;
            Apply();
            Save();
        }

        /// <summary>
        /// This passes the full-screen flag along with the matching size pair: the full-screen
        /// width and height when the flag is true, and the windowed pair otherwise. Each mode
        /// therefore keeps its own resolution.
        /// </summary>
        public static void Apply()
        {
            if (FullScreenActive.Value == true)
            {
                BaseGame.Resolution.SetFullScreen(FullScreenActive.Value, FullWidth, FullHeight);
            }
            else
            {
                BaseGame.Resolution.SetFullScreen(FullScreenActive.Value, WindowedWidth, WindowedHeight);
            }
        }

        public static void SetHighQuality(bool highquality)
        {
            HighQuality.Value = highquality;

            // Execution reaches the texture reload and Save below only when both
            // Supports2048Textures and HasEnoughRam are true. The other two branches set the
            // resolution and return.
            if (BaseGame.Supports2048Textures && BaseGame.HasEnoughRam)
            {
                BaseGame.Resolution.SetByHeight(1024);
            }
            else if (BaseGame.Supports2048Textures && !BaseGame.HasEnoughRam)
            {
                BaseGame.Resolution.SetByHeight(1024);
                return;
            }
            else
            {
                // The second argument evaluates to 1 / 0.75, about 1.333.
                BaseGame.Resolution.SetByHeight(1024, 1 / (3 / 4f));
                return;
            }

            // Passes 0 to Textures.Base.Reload for high quality and 1 otherwise.
            if (highquality)
            {
                Textures.Base.Reload(0);
            }
            else
            {
                Textures.Base.Reload(1);
            }

            Save();
        }

        public static void Configure()
        {
            // Reads the adapter's current display mode into the full-screen size and switches
            // full-screen on. Nothing is applied or saved here.
            FullWidth.Value = BaseGame.Graphics.GraphicsDevice.CreationParameters.Adapter.CurrentDisplayMode.Width;
            FullHeight.Value = BaseGame.Graphics.GraphicsDevice.CreationParameters.Adapter.CurrentDisplayMode.Height;
            FullScreenActive.Value = true;
        }

        public static void Save()
        {
            // When no file exists, an empty one is created first, and its stream is disposed at
            // once so the file is not held open when Manager.Save writes it.
            if (!File.Exists(Manager.Filepath))
            {
                using (File.Create(Manager.Filepath))
                {
                }
            }

            Manager.Save();
        }

        public static void Load()
        {
            if (File.Exists(Manager.Filepath))
            {
                Manager.Load();
            }
        }
    }
}
