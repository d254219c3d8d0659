/*
 * Groups texture collections in a list and passes load, unload and reload calls on to them, either
 * to one collection by index or to all in list order. It holds no loading state itself; each
 * collection tracks its own level and its loaded entries.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace SymeMex
{
    public class TextureManager
    {
        List<TextureCollection> Collections = new List<TextureCollection>();

        public TextureManager(){}

        public TextureCollection this[int index]
        {
            get
            {
                return Collections[index];
            }
            set
            {
                // Replacing a collection here leaves the old one's content loaded; call its Unload
                // first if it should be released.
                Collections[index] = value;
            }
        }

        public TextureCollection AddCollection(TextureCollection collection)
        {
            Collections.Add(collection);

            return collection;
        }

        public void Load(int index)
        {
            Collections[index].LoadAll();
        }

        public void LoadAll()
        {


            foreach (TextureCollection collection in Collections)
            {
                collection.LoadAll();
            }
        }

        public void Unload()
        {
            foreach (TextureCollection collection in Collections)
            {
                collection.Unload();
            }
        }

        public void Reload(int index, int level)
        {
            Collections[index].Reload(level);
        }

        public void ReloadAll(int level)
        {
            foreach (TextureCollection collection in Collections)
            {
                collection.Reload(level);
            }
        }
    }
}
