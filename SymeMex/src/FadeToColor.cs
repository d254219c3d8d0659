/*
 * Declares FadeToColor, a ScreenTransition subclass whose parameterless constructor does nothing
 * of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public class FadeToColor : ScreenTransition
    {
        public FadeToColor()
        {
            
        }
    }

}
