using System.Collections.Generic;

namespace SymeMex
{
    /// <summary>
    /// A drawable object that runs a list of animations on each update.
    /// </summary>
    public interface DrawableAnimation
    {
        void Update();
        List<Animation> Animations { get; set; }
        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }
}
