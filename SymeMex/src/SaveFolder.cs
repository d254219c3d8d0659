/*
 * A Save that nests other Save objects in a named subfolder. Load passes that subfolder to the
 * children only if it exists, and Save creates it when missing before each child writes there.
 */
using System.Collections.Generic;
using System.IO;

namespace SymeMex
{
    public class SaveFolder : Save
    {
        private string Name;
        public List<Save> Saves = new List<Save>();

        public SaveFolder(string name)
        {
            this.Name = name;
        }

        public void Load(string path)
        {
            // For example, path "data" and Name "maps" give "data\maps".
            string folder = path + '\\' + Name;
            if (Directory.Exists(folder))
            {
                foreach (Save save in Saves)
                {
                    save.Load(folder);
                }
            }
        }

        public void Save(string path)
        {
            string folder = path + '\\' + Name;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            foreach (Save save in Saves)
            {
                save.Save(path + '\\' + Name);
            }
        }
    }
}
