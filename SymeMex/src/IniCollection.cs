/*
 * Groups INI entries under one section name. Both AddEntry overloads append the entry and return
 * it, and the generic one keeps the concrete type so callers can hold it typed.
 */
using System.Collections.Generic;

namespace SymeMex
{
    public class IniCollection
    {
        public string Name { get; set; }
        public List<IniEntry> Entries = new List<IniEntry>();

        public IniCollection(string name)
        {
            Name = name;
        }

        public IniEntry AddEntry(IniEntry entry)
        {
            Entries.Add(entry);
            return entry;
        }

        public T AddEntry<T>(T entry) where T : IniEntry
        {
            Entries.Add(entry);
            return entry;
        }
    }
}
