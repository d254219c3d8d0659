/*
 * Copies typed settings, grouped by section, to or from one INI file. Save writes each entry's
 * Word under its collection's name, and Load reads each one back. SetFile, or the constructor that
 * takes a path, must run before either call, because the parameterless constructor leaves the file
 * unset.
 */
using System.Collections.Generic;
using System.IO;

namespace SymeMex
{
    public class IniManager
    {
        public List<IniCollection> Collections = new List<IniCollection>();
        public string Filepath { get; set; }
        private IniFile Inifile { get; set; }

        public IniManager(string file)
        {
            SetFile(file);
        }

        public IniManager()
        {
        }

        public IniCollection AddCollection(IniCollection collection)
        {
            Collections.Add(collection);
            return collection;
        }

        public void SetFile(string file)
        {
            // Windows looks in its own directory when given a bare INI file name, so the path is
            // made absolute first.
            Filepath = Path.GetFullPath(file);
            Inifile = new IniFile(Filepath);
        }

        public void Save()
        {
            foreach (IniCollection col in Collections)
            {
                foreach (IniEntry entry in col.Entries)
                {
                    Inifile.Write(col.Name, entry.Name, entry.Word);
                }
            }
        }

        public void Load()
        {
            string attempt;
            foreach (IniCollection col in Collections)
            {
                foreach (IniEntry entry in col.Entries)
                {
                    attempt = Inifile.Read(col.Name, entry.Name);
                    // An empty read covers both a missing key and a stored empty value, so either
                    // restores Default; for example, an IniIntEntry built with 5 gets "5" back.
                    if (attempt != "")
                        entry.Word = attempt;
                    else
                        entry.Word = entry.Default;
                }
            }
        }
    }
}
