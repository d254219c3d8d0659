/*
 * Checks that values saved by one IniManager load back through a second manager built on the same
 * file. It also checks that loading falls back to each entry's default wherever the file, its
 * section or its key is absent. A private Settings class gives both tests one layout, so each test
 * only sets values, saves or loads, and compares.
 */
using System;
using System.IO;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The INI round trip that Options and Script rest on, through IniManager and IniFile (and so
    /// through libkernel32.so).
    /// </summary>
    public class IniTests
    {
        /// <summary>
        /// A manager shaped like Options: two sections that both hold a Width key.
        /// </summary>
        private class Settings
        {
            public IniManager Manager;
            public IniIntEntry FullWidth, WindowedWidth;
            public IniBoolEntry Active;
            public IniFloatEntry Volume;
            public IniStringEntry Name;

            /// <summary>
            /// Both sections get a Width entry, with defaults of 1024 and 800, so a load that mixed
            /// the two keys would show in the assertions.
            /// </summary>
            public Settings(string file)
            {
                Manager = new IniManager(file);
                IniCollection full = Manager.AddCollection(new IniCollection("FullScreen"));
                IniCollection windowed = Manager.AddCollection(new IniCollection("Windowed"));
                FullWidth = full.AddEntry(new IniIntEntry("Width", 1024));
                Active = full.AddEntry(new IniBoolEntry("FullScreenActive", false));
                WindowedWidth = windowed.AddEntry(new IniIntEntry("Width", 800));
                Volume = windowed.AddEntry(new IniFloatEntry("Volume", 0.5f));
                Name = windowed.AddEntry(new IniStringEntry("Name", "none"));
            }
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "initests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SavedValuesLoadBackAndASecondSaveReplacesThem()
        {
            string folder = NewFolder();
            // Built the way Options builds its path.
            string file = folder + "\\config.ini";
            Settings saved = new Settings(file);
            saved.FullWidth.Value = 1280;
            saved.WindowedWidth.Value = 640;
            saved.Active.Value = true;
            saved.Volume.Value = 0.25f;
            // Accented characters check that text comes through the write and the read unchanged.
            saved.Name.Value = "Gaëlle et Zoé";
            saved.Manager.Save();

            Settings loaded = new Settings(file);
            loaded.Manager.Load();
            Assert.Equal(1280, loaded.FullWidth.Value);
            Assert.Equal(640, loaded.WindowedWidth.Value);
            Assert.True(loaded.Active.Value);
            Assert.Equal(0.25f, loaded.Volume.Value);
            Assert.Equal("Gaëlle et Zoé", loaded.Name.Value);

            // Only the saving manager changes here, yet the loaded one must see 1600 while the
            // other section's Width stays 1280: the second save replaces the first value and keeps
            // same-named keys apart.
            saved.WindowedWidth.Value = 1600;
            saved.Manager.Save();
            loaded.Manager.Load();
            Assert.Equal(1600, loaded.WindowedWidth.Value);
            Assert.Equal(1280, loaded.FullWidth.Value);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingFileSectionOrKeyLoadsTheDefaults()
        {
            string folder = NewFolder();
            string file = Path.Combine(folder, "config.ini");
            Settings settings = new Settings(file);
            // Set to 1 before loading, so the assertion shows that Load with no file writes the
            // default back rather than leaving the value as it was.
            settings.FullWidth.Value = 1;
            settings.Manager.Load();
            Assert.Equal(1024, settings.FullWidth.Value);

            // Only one key of one section is in the file: everything else keeps its default.
            new IniFile(file).Write("FullScreen", "Width", "1440");
            // These in-memory values are undone by the next Load, because their keys are absent
            // from the file.
            settings.Active.Value = true;
            settings.WindowedWidth.Value = 2;
            settings.Manager.Load();
            Assert.Equal(1440, settings.FullWidth.Value);
            Assert.False(settings.Active.Value);
            Assert.Equal(800, settings.WindowedWidth.Value);
            Assert.Equal("none", settings.Name.Value);
            Directory.Delete(folder, true);
        }
    }
}
