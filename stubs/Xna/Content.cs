// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// the content manager, loading the game's content from plain files beside the exe.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Loads an asset by name (with \ or / between folders) from RootDirectory, relative to the
    /// exe's folder: Texture2D from name.png, SpriteFont from name.spritefont (XNA's font
    /// description XML), SoundEffect from name.wav and Effect from name.fx (its text is not read).
    /// An asset loaded twice is the same object until Unload.
    /// </summary>
    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "")
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            object asset;
            if (loaded.TryGetValue(name, out asset))
            {
                return (T)asset;
            }

            string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory.Replace('\\', '/')), name);
            string extension = typeof(T) == typeof(Texture2D) ? ".png" : typeof(T) == typeof(SpriteFont) ? ".spritefont"
                : typeof(T) == typeof(SoundEffect) ? ".wav" : typeof(T) == typeof(Effect) ? ".fx" : null;
            if (extension == null)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". " + typeof(T).Name + " cannot be loaded.");
            }
            path += extension;
            if (!File.Exists(path))
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            }

            if (extension == ".png")
            {
                using (Bitmap image = new Bitmap(path))
                {
                    asset = new Texture2D(image);
                }
            }
            else if (extension == ".spritefont")
            {
                asset = LoadFont(path);
            }
            else if (extension == ".wav")
            {
                asset = new SoundEffect(path);
            }
            else
            {
                asset = new Effect();
            }
            loaded[name] = asset;
            return (T)asset;
        }

        public void Unload()
        {
            foreach (object asset in loaded.Values)
            {
                if (asset is Texture2D)
                {
                    ((Texture2D)asset).Dispose();
                }
            }
            loaded.Clear();
        }

        /// <summary>
        /// Reads FontName, Size (points, at 96 dpi as XNA renders them), Spacing, Style
        /// (e.g. "Bold, Italic") and the CharacterRegions (32 to 126 if none are given).
        /// </summary>
        static SpriteFont LoadFont(string path)
        {
            XElement asset = XDocument.Load(path, LoadOptions.PreserveWhitespace).Root.Element("Asset");
            string style = (string)asset.Element("Style");
            Font font = new Font(((string)asset.Element("FontName")).Trim(), (float)asset.Element("Size") * 96f / 72f,
                                 string.IsNullOrEmpty(style) ? FontStyle.Regular : (FontStyle)Enum.Parse(typeof(FontStyle), style),
                                 GraphicsUnit.Pixel);
            List<char> characters = new List<char>();
            foreach (XElement region in asset.Descendants("CharacterRegion"))
            {
                for (int c = ((string)region.Element("Start"))[0]; c <= ((string)region.Element("End"))[0]; c++)
                {
                    characters.Add((char)c);
                }
            }
            if (characters.Count == 0)
            {
                characters.AddRange(Enumerable.Range(32, 95).Select(c => (char)c));
            }
            XElement spacing = asset.Element("Spacing");
            return new SpriteFont(font, spacing == null ? 0f : (float)spacing, characters);
        }
    }
}
