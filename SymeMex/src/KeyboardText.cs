/*
 * Turns XNA keyboard state into edits on a string with a caret. Input and CurrentInput find a key
 * released this frame by comparing BaseGame.PreviousKeyboard with BaseGame.KeyboardState, while
 * ConstantInput reports a held key with a delay and then a repeat. AddKeyToText applies one key
 * and returns the new text and caret as a TextState, first removing any selected range. Only the
 * keys in keysToCheck are considered. ConstantInput's repeat timing counts calls in static fields,
 * so it assumes one call per update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public static class KeyboardText
    {
        /// <summary>
        /// Scan order matters. Input and CurrentInput take the first match and ConstantInput the
        /// last, so when several keys are involved, letters win in the first two and digits win in
        /// ConstantInput.
        /// </summary>
        public static Keys[] keysToCheck = new Keys[] { Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F, Keys.G, Keys.H, Keys.I, 
            Keys.J, Keys.K, Keys.L, Keys.M, Keys.N, Keys.O, Keys.P, Keys.Q, Keys.R, Keys.S, Keys.T, Keys.U, Keys.V, Keys.W, Keys.X, Keys.Y, Keys.Z,
            Keys.Back, Keys.Space, Keys.Delete, Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9 };

        /// <summary>
        /// pos is the caret, or the selection start, and end is the exclusive selection end, with
        /// -1 meaning no selection. The text passed in is left as it is, and the result comes back
        /// in a new TextState.
        /// </summary>
        public static TextState AddKeyToText(Keys key, string text, int pos, int end)
        {
            TextState ret = new TextState(text, pos);

            bool selected = false;

            if (end > -1)
            {
                // Expects pos <= end; for example, "hello" with pos 1 and end 3 leaves "hlo" with
                // the caret at 1.
                ret.Text = ret.Text.Remove(pos, end - pos);
                // This flag stops Back and Delete from removing a further character once the
                // selection itself has been erased.
                selected = true;
                ret.Caret = pos;
            }

            // Each printable case appends its character here and jumps to default, which does the
            // shared insert.
            string add = "";

            switch (key)
            {
                case Keys.A:
                    add += "a";
                    goto default;
                case Keys.B:
                    add += "b";
                    goto default;
                case Keys.C:
                    add += "c";
                    goto default;
                case Keys.D:
                    add += "d";
                    goto default;
                case Keys.E:
                    add += "e";
                    goto default;
                case Keys.F:
                    add += "f";
                    goto default;
                case Keys.G:
                    add += "g";
                    goto default;
                case Keys.H:
                    add += "h";
                    goto default;
                case Keys.I:
                    add += "i";
                    goto default;
                case Keys.J:
                    add += "j";
                    goto default;
                case Keys.K:
                    add += "k";
                    goto default;
                case Keys.L:
                    add += "l";
                    goto default;
                case Keys.M:
                    add += "m";
                    goto default;
                case Keys.N:
                    add += "n";
                    goto default;
                case Keys.O:
                    add += "o";
                    goto default;
                case Keys.P:
                    add += "p";
                    goto default;
                case Keys.Q:
                    add += "q";
                    goto default;
                case Keys.R:
                    add += "r";
                    goto default;
                case Keys.S:
                    add += "s";
                    goto default;
                case Keys.T:
                    add += "t";
                    goto default;
                case Keys.U:
                    add += "u";
                    goto default;
                case Keys.V:
                    add += "v";
                    goto default;
                case Keys.W:
                    add += "w";
                    goto default;
                case Keys.X:
                    add += "x";
                    goto default;
                case Keys.Y:
                    add += "y";
                    goto default;
                case Keys.Z:
                    add += "z";
                    goto default;
                case Keys.Space:
                    add += " ";
                    goto default;
                case Keys.D0:
                    add += "0";
                    goto default;
                case Keys.D1:
                    add += "1";
                    goto default;
                case Keys.D2:
                    add += "2";
                    goto default;
                case Keys.D3:
                    add += "3";
                    goto default;
                case Keys.D4:
                    add += "4";
                    goto default;
                case Keys.D5:
                    add += "5";
                    goto default;
                case Keys.D6:
                    add += "6";
                    goto default;
                case Keys.D7:
                    add += "7";
                    goto default;
                case Keys.D8:
                    add += "8";
                    goto default;
                case Keys.D9:
                    add += "9";
                    goto default;
                case Keys.Back:
					// These checks use the original text and pos; for example, "abc" with the
					// caret at 2 becomes "ac" with the caret at 1.
					if (text.Length != 0 && pos > 0 && !selected)
					{
						ret.Text = ret.Text.Remove(pos - 1, 1);
						ret.Caret--;
					}
					return ret;
                case Keys.Delete:
					// Removes the character right of the caret and leaves the caret in place; at
					// the end of the text nothing changes.
					if (text.Length != 0 && pos >= 0 && pos < text.Length && !selected)
						ret.Text = ret.Text.Remove(pos, 1);
					return ret;
                default:
                    // Shift affects only letters, because digits and space pass through ToUpper
                    // unchanged.
                    if (BaseGame.KeyboardState.IsKeyDown(Keys.LeftShift) || BaseGame.KeyboardState.IsKeyDown(Keys.RightShift))
                        add = add.ToUpper();
                    // Inserts at ret.Caret, which is the selection start when a range was just
                    // removed; the caret moves by one because add holds a single character.
                    ret.Text = ret.Text.Insert(ret.Caret, add);
                    ret.Caret++;
                    return ret;
            }
        }

        /// <summary>
        /// Same as above with no selection.
        /// </summary>
        public static TextState AddKeyToText(Keys key, string text, int pos)
        {
            return AddKeyToText(key, text, pos, -1);
        }

        /// <summary>
        /// Applies at most one key per call, the first released one in keysToCheck; if nothing was
        /// released, the text and caret come back unchanged.
        /// </summary>
        public static TextState Input(string text, int pos)
        {
            TextState tex = new TextState(text, pos);
            
            for (int i = 0; i < keysToCheck.Length; i++)
            {
                // Acting on release rather than press means a held key types once, when it is let
                // go.
                if (BaseGame.PreviousKeyboard.IsKeyDown(keysToCheck[i]) && BaseGame.KeyboardState.IsKeyUp(keysToCheck[i]))
                {
                    tex = AddKeyToText(keysToCheck[i], text, pos);
                    break;
                }
            }
            return tex;
        }

        /// <summary>
        /// Uses the same release test as Input but returns the key instead of applying it;
        /// Keys.None means nothing was released.
        /// </summary>
        public static Keys CurrentInput()
        {
            for (int i = 0; i < keysToCheck.Length; i++)
            {
                if (BaseGame.PreviousKeyboard.IsKeyDown(keysToCheck[i]) && BaseGame.KeyboardState.IsKeyUp(keysToCheck[i]))
                {
                    return keysToCheck[i];
                }
            }
            return Keys.None;
        }

        /// <summary>
        /// Counts consecutive calls during which the same key stayed held.
        /// </summary>
        private static int repeatCounter = 0;
        private static Keys previousKey = Keys.None;
        /// <summary>
        /// A newly held key is returned at once. While it stays held, nothing is returned until the
        /// counter passes 30, and then the key comes back each time the counter reaches a multiple
        /// of 5 (35, 40, 45). Releasing every key returns None and resets previousKey.
        /// </summary>
        public static Keys ConstantInput()
        {
            Keys ret = Keys.None;
            for (int i = 0; i < keysToCheck.Length; i++)
            {
                if (BaseGame.KeyboardState.IsKeyDown(keysToCheck[i]))
                {
                    // There is no break, so the last held key in keysToCheck wins.
                    ret = keysToCheck[i];
                }
            }
            if (ret != Keys.None)
            {
                if (ret == previousKey)
                {
                    repeatCounter++;
                    if (repeatCounter <= 30 || repeatCounter % 5 != 0)
                        return Keys.None;
                }
                else
                {
                    // Switching to a different held key restarts the delay.
                    repeatCounter = 0;
                    previousKey = ret;
                    return ret;
                }
            }
            // Reached with None or on a repeat tick; None resets previousKey so pressing the same key
            // again counts as new.
            previousKey = ret;
            return ret;
        }
    }
}
