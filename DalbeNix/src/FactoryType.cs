using System;
using System.Collections.Generic;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// A factory with its levels; the constructor's values make level 1.
    /// </summary>
    public class FactoryType : Leveled<FactoryEntry>
    {
        public int Index;
        public FactoryType(int level, string name, List<TextureEntry> textures, int price, float time, int qualitytime)
        {
            AddLevel(new FactoryEntry(level, name, textures, price, time, qualitytime));
        }
        /// <summary>
        /// This factory placed at the start of a stage already at level 2 or 3.
        /// </summary>
        public StartingFactory L2
        {
            get { return new StartingFactory(Index, 2); }
        }
        public StartingFactory L3
        {
            get { return new StartingFactory(Index, 3); }
        }
        public static implicit operator StartingFactory(FactoryType factory)
        {
            return new StartingFactory(factory.Index);
        }
    }
}
