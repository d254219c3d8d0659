/*
 * Loads one Save object per file, or per subfolder, of a directory into a list, and saves either
 * the whole list or only the single Current item. The list is itself a Save, so it can sit among
 * other savers that call Load and Save with a path.
 */
using System.Collections.Generic;

namespace SymeMex
{
    public class FileList<T> : Save where T : Save, new()
    {
        public List<T> Saves = new List<T>();
        public bool Folders;
        public bool CurrentOnly;
        public T Current;

        public FileList(bool folders, bool current)
        {
            Folders = folders;
            this.CurrentOnly = current;
        }

        public FileList(bool folders) : this(folders, false)
        {
        }

        public FileList() : this(false)
        {
        }

        public void Load(string path)
        {
            // Clearing first makes a reload replace the list instead of appending duplicates;
            // Current is not touched here.
            Saves.Clear();
            if (Folders)
            {
                foreach (string dir in System.IO.Directory.GetDirectories(path))
                {
                    T save = new T();
                    save.Load(dir);
                    Saves.Add(save);
                }
            }
            else
            {
                foreach (string file in System.IO.Directory.GetFiles(path))
                {
                    T save = new T();
                    save.Load(file);
                    Saves.Add(save);
                }
            }
        }

        public void Save(string path)
        {
            // With CurrentOnly set, the items in Saves are never written, and a null Current
            // writes nothing.
            if (CurrentOnly)
            {
                if (Current != null)
                    Current.Save(path);
            }
            else
            {
                foreach (T save in Saves)
                {
                    // Every item gets the same path, so each item's own Save decides where to
                    // write under it.
                    save.Save(path);
                }
            }
        }

        public T this[int i]
        {
            get { return Saves[i]; }
            set { Saves[i] = value; }
        }
    }
}
