/*
 * Tracks a value that advances through an ordered, 1-based list of levels. Leveled<T> owns the
 * list and an adjustable cap on upgrades, while LeveledExternal<T> keeps its own current level
 * over another Leveled's list and cap, so several holders can progress separately through one
 * shared list.
 */
using System;
using System.Collections.Generic;

namespace DalbeNix
{
    public class Leveled<T>
    {
        public T Current;
        public int CurrentLevel;
        public int MaxLevel;
        /// <summary>
        /// Upgrade cap; grows with MaxLevel on each AddLevel, and SetMaxLevel or ResetMaxLevel can
        /// change it.
        /// </summary>
        public int CustomMaxLevel;
        public bool Upgradeable;
        public List<T> Levels = new List<T>();
        public Leveled()
        {

        }
        public void AddLevel(T level)
        {
            Levels.Add(level);
            // Checked before the increment, so only the first added level becomes current.
            // Example: after one add, CurrentLevel, MaxLevel and CustomMaxLevel are 1 and
            // Upgradeable is false; a second add makes Upgradeable true.
            if (MaxLevel == 0)
            {
                SetLevel(1);
            }
            MaxLevel++;
            CustomMaxLevel++;
            CheckUpgradeable();
        }
        public void Upgrade()
        {
            if (Upgradeable == true)
            {
                SetLevel(CurrentLevel + 1);
            }
        }
        public void SetLevel(int level)
        {
            CurrentLevel = level;
            // Level 1 maps to index 0, so level must lie between 1 and Levels.Count.
            Current = Levels[level - 1];
            CheckUpgradeable();
        }
        public void SetMaxLevel(int maxlevel)
        {
            CustomMaxLevel = maxlevel;
            CheckUpgradeable();
        }
        public void ResetMaxLevel()
        {
            CustomMaxLevel = MaxLevel;
            CheckUpgradeable();
        }
        public T NextLevel()
        {
            // The 1-based CurrentLevel, used as an index, points one past Current, so this needs a
            // higher level to exist.
            return Levels[CurrentLevel];
        }
        public void CheckUpgradeable()
        {
            if (CurrentLevel < CustomMaxLevel)
            {
                Upgradeable = true;
            }
            else
            {
                Upgradeable = false;
            }
        }
    }
    public class LeveledExternal<T>
    {
        public T Current;
        public int CurrentLevel;
        public bool Upgradeable;
        public Leveled<T> Leveled;
        /// <summary>
        /// Copies the source's state, then a level above zero overrides it; the cap is reread from
        /// the source at each check.
        /// </summary>
        public LeveledExternal(Leveled<T> leveled, int level)
        {
            Leveled = leveled;
            CurrentLevel = leveled.CurrentLevel;
            Current = leveled.Current;
            Upgradeable = leveled.Upgradeable;
            if (level > 0)
            {
                SetLevel(level);
            }
            CheckUpgradeable();
        }
        public LeveledExternal(Leveled<T> leveled) : this(leveled, -1)
        {
        }
        public LeveledExternal()
        {
        }
        public void Upgrade()
        {
            if (Upgradeable == true)
            {
                SetLevel(CurrentLevel + 1);
            }
        }
        public void SetLevel(int level)
        {
            CurrentLevel = level;
            Current = Leveled.Levels[level - 1];
            CheckUpgradeable();
        }
        public T NextLevel()
        {
            return Leveled.Levels[CurrentLevel];
        }
        public void CheckUpgradeable()
        {
            if (CurrentLevel < Leveled.CustomMaxLevel)
            {
                Upgradeable = true;
            }
            else
            {
                Upgradeable = false;
            }
        }
    }
    public class StartingFactory
    {
        public int Index = -1;
        public int Level = 1;
        /// <summary>
        /// The shorter constructors chain here with index -1 and level 1.
        /// </summary>
        public StartingFactory(int index, int level)
        {
            Index = index;
            Level = level;
        }
        public StartingFactory(int index) : this(index, 1)
        {
        }
        public StartingFactory() : this(-1)
        {
        }
    }
}
