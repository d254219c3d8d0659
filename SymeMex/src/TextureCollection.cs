/*
 * Keeps an ordered list of texture entries that share one detail level and loads them through one
 * active ContentManager. Entries are added first and loaded later, by index, by reference or all
 * at once, and each load receives the current Level. Unload drops everything the active manager
 * holds and marks every entry unloaded. Reload switches Level, drops the content, and reloads only
 * the entries still flagged as loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace SymeMex
{
    public class TextureCollection
    {
        public int Level;
        private List<TextureEntry> Textures = new List<TextureEntry>();


        ContentManager Content1, Content2;
        ContentManager CurrentContent;

        public TextureCollection(int level)
        {
            this.Level = level;
            
            // BaseGame.Game must already exist here, because both managers are built from its
            // service container with the Content root.
            Content1 = new ContentManager(BaseGame.Game.Services, "Content");
            Content2 = new ContentManager(BaseGame.Game.Services, "Content");
            CurrentContent = Content1;
        }

        public TextureCollection() : this(0) {}

        public TextureEntry this[int index]
        {
            get
            {
                return Textures[index];
            }
        }

        public TextureEntry AddTexture(TextureEntry texture)
        {
            Textures.Add(texture);

            return texture;
        }

        public void Load(int index)
        {
            Textures[index].Load(Level, CurrentContent);
        }

        public void Load(TextureEntry texture)
        {
            texture.Load(Level, CurrentContent);
        }

        public void LoadAll()
        {
            foreach (TextureEntry texture in Textures)
            {
                texture.Load(Level, CurrentContent);
            }
        }

        public void Unload()
        {
            CurrentContent.Unload();
            foreach (TextureEntry texture in Textures)
            {
                texture.Loaded = false;
            }
        }

        public void Reload(int level)
        {
            Level = level;

            CurrentContent.Unload();

            foreach (TextureEntry texture in Textures)
            {
                // The Loaded flags survive the unload above, so they decide which entries come
                // back at the new level.
                if (texture.Loaded)
                    texture.Load(Level, CurrentContent);
            }
        }
    }
}
