// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// mouse and keyboard read from the game's window.
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released, Pressed
    }

    /// <summary>
    /// Key codes, with the values of the Windows virtual keys as in XNA.
    /// </summary>
    public enum Keys
    {
        None = 0,
        Back = 8,
        Escape = 27,
        Space = 32,
        Delete = 46,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift = 160,
        RightShift = 161
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState MiddleButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
        public int ScrollWheelValue { get; internal set; }
    }

    public static class Mouse
    {
        /// <summary>
        /// The pointer in the window's client area, in back-buffer pixels; the wheel total is
        /// the sum of the window's wheel turns (120 a notch).
        /// </summary>
        public static MouseState GetState()
        {
            MouseState state = new MouseState();
            GameForm form = GameForm.Current;
            if (form == null || form.IsDisposed)
            {
                return state;
            }
            System.Drawing.Point p = form.PointToClient(Control.MousePosition);
            System.Drawing.Size client = form.ClientSize;
            if (form.Device != null && client.Width > 0 && client.Height > 0)
            {
                p.X = p.X * form.Device.Viewport.Width / client.Width;
                p.Y = p.Y * form.Device.Viewport.Height / client.Height;
            }
            MouseButtons buttons = Control.MouseButtons;
            state.X = p.X;
            state.Y = p.Y;
            state.LeftButton = (buttons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released;
            state.MiddleButton = (buttons & MouseButtons.Middle) != 0 ? ButtonState.Pressed : ButtonState.Released;
            state.RightButton = (buttons & MouseButtons.Right) != 0 ? ButtonState.Pressed : ButtonState.Released;
            state.ScrollWheelValue = form.Wheel;
            return state;
        }
    }

    public struct KeyboardState
    {
        readonly bool[] down;

        internal KeyboardState(bool[] down)
        {
            this.down = down;
        }

        public bool IsKeyDown(Keys key)
        {
            return down != null && (int)key < down.Length && down[(int)key];
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        /// <summary>
        /// The keys held down in the game's window, copied so that an older state stays as it was.
        /// </summary>
        public static KeyboardState GetState()
        {
            GameForm form = GameForm.Current;
            return new KeyboardState(form == null ? null : (bool[])form.KeysDown.Clone());
        }
    }
}
