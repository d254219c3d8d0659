/*
 * Owns a root directory and a list of Save objects, and hands the root path to each of them on
 * Load and Save. Load does nothing when the directory is absent, while Save creates it first so
 * the children can write into it.
 */
using System.Collections.Generic;
using System.IO;

namespace SymeMex
{
    public class SaveManager
    {
        public string Path;
        public List<Save> Saves = new List<Save>();

        public SaveManager(string path)
        {
            Path = path;
        }

        public void Load()
        {
            if (Directory.Exists(Path))
            {
                foreach (Save save in Saves)
                {
                    save.Load(Path);
                }
            }
        }

        public void Save()
        {
            if (!Directory.Exists(Path))
                Directory.CreateDirectory(Path);
            foreach (Save save in Saves)
            {
                save.Save(Path);
            }
        }
    }
}
