/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class EditableText
    {
        public EditableText()
        {

        }
    }
}
