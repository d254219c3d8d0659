/*
 * Keeps the list of profiles stored under Folder and tracks which one is current. Load builds a T
 * for each matching directory or file and keeps each one whose Load succeeds. Add and Remove
 * create and delete a profile's storage as they update the list, and Save stamps the current
 * profile with the time before writing it. Load and Remove both make the profile with the latest
 * Date current.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SymeMex
{
    public class ProfileManager <T> : Profiles where T : Profile, new()
    {
        public string Folder { get; set; }
        /// <summary>
        /// When true, Load treats each subdirectory of Folder as a profile; otherwise it treats
        /// each file as one.
        /// </summary>
        public bool ProfileFolders;
        public List<Profile> Profiles { get; set; }
        public Profile CurrentProfile { get; set; }
        /// <summary>
        /// Search pattern passed to the directory listing; the two-argument constructor uses "*".
        /// </summary>
        public string Filter = "";

        public ProfileManager(string folder, bool profilefolders, string filter)
        {
            Profiles = new List<Profile>();
            Folder = folder;
            ProfileFolders = profilefolders;
            Filter = filter;
        }
        public ProfileManager(string folder, bool profilefolders)
            : this(folder, profilefolders, "*")
        {
            
        }
        public void Add(Profile profile)
        {
            Profiles.Add(profile);
            profile.Create(Folder);
            // A new profile is selected and applied only when no profile is current yet.
            if (CurrentProfile == null)
            {
                SetProfile(profile);
            }
        }
        public void Remove(Profile profile)
        {
            profile.Delete(Folder);
            Profiles.Remove(profile);
            if (CurrentProfile == profile)
            {
                CurrentProfile = null;
            }
            // Whenever any profiles remain, the newest by Date becomes current, even if the
            // removed one was not current. Ties keep the one earlier in the list, and Apply is not
            // called.
            if (Profiles.Count > 0)
            {
                CurrentProfile = Profiles[0];
                foreach (Profile compare in Profiles)
                {
                    if (compare.Date.CompareTo(CurrentProfile.Date) > 0)
                    {
                        CurrentProfile = compare;
                    }
                }
            }
        }
        public void Load()
        {
            if (ProfileFolders)
            {
                // Loaded profiles are appended to the existing list, which is not cleared first.
                foreach (String dir in Directory.GetDirectories(Folder, Filter))
                {
                    T profile = new T();
                    if (profile.Load(dir))
                    {
                        Profiles.Add(profile);
                    }
                }
            }
            else
            {
                foreach (String file in Directory.GetFiles(Folder, Filter))
                {
                    T profile = new T();
                    if (profile.Load(file))
                    {
                        Profiles.Add(profile);
                    }
                }
            }
            if (Profiles.Count > 0)
            {
                CurrentProfile = Profiles[0];
                foreach (Profile profile in Profiles)
                {
                    if (profile.Date.CompareTo(CurrentProfile.Date) > 0)
                    {
                        CurrentProfile = profile;
                    }
                }
            }
        }
        public void Save()
        {
            // This needs a current profile. The timestamp is what Load and Remove compare to
            // choose the newest.
            CurrentProfile.Date = DateTime.Now;
            CurrentProfile.Save(Folder);
        }
        public void SetProfile(Profile profile)
        {
            CurrentProfile = profile;
            profile.Apply();
        }


        public Profile this[int i]
        {
            get { return Profiles[i]; }
            set { Profiles[i] = value; }
        }
    }
}
