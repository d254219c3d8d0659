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
        List<TextureCollection> Textures = new List<TextureCollection>();

        public TextureManager(){}

        public TextureCollection this[int index]
        {
            get
            {
                return Textures[index];
            }
            set
            {
                // Replacing a collection here leaves the old one's content loaded; call its Unload
                // first if it should be released.
                Textures[index] = value;
            }
        }

        public TextureCollection AddCollection(TextureCollection textures)
        {
            Textures.Add(textures);

            return textures;
        }

        public void Load(int index)
        {
            Textures[index].LoadAll();
        }

        public void LoadAll()
        {


            foreach (TextureCollection texture in Textures)
            {
                texture.LoadAll();
            }
        }

        public void Unload()
        {
            foreach (TextureCollection texture in Textures)
            {
                texture.Unload();
            }
        }

        public void Reload(int index, int level)
        {
            Textures[index].Reload(level);
        }

        public void ReloadAll(int level)
        {
            foreach (TextureCollection texture in Textures)
            {
                texture.Reload(level);
            }
        }
    }
}
