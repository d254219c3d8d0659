/*
 * Declares a named, dated profile that loads from a path, and saves, creates, deletes and applies
 * itself given a folder. It also declares a collection that keeps profiles under a folder, adds
 * and removes them, and tracks and sets the current one.
 */
using System;
using System.Collections.Generic;

namespace SymeMex
{
    public interface Profile
    {
        string Name { get; set; }
        DateTime Date { get; set; }

        bool Load(string path);
        void Save(string folder);
        void Create(string folder);
        void Delete(string folder);
        void Apply();
    }

    public interface Profiles
    {
        string Folder { get; set; }
        List<Profile> Profiles { get; set; }
        Profile CurrentProfile { get; set; }

        void Add(Profile profile);
        void Remove(Profile profile);
        void Load();
        void Save();
        void SetProfile(Profile profile);
    }
}
