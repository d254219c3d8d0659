/*
 * Samples keyboard and mouse once per Update and derives one-frame edges from the previous and
 * current states: clicks, drag start and end, and wheel movement, plus how long the mouse has
 * stayed still. Positions pass through the inverse camera transform, so MousePosition, MousePoint
 * and DragPosition are in world units. LeftClick, DragBegin and DragEnd each last a single Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public class InputManager
    {
        public static InputManager Empty = new InputManager();

        public KeyboardState PreviousKeyboard;
        public MouseState PreviousMouse;
        public KeyboardState KeyboardState;
        public MouseState MouseState;

        public Vector2 MousePosition = new Vector2();
        public Point MousePoint = new Point();

        public bool LeftClick, RightClick;
        public bool MouseCaptured;

        public float MouseStill;
        public Vector2 DragPosition;
        public bool DragBegin;
        public bool Dragging;
        public bool DragEnd;

        public int Scroll, ScrollTick;
        public int ScrollChange, ScrollChangeTick;
        public int PreviousScroll;

        public InputManager()
        {
            KeyboardState = new KeyboardState();
            PreviousKeyboard = new KeyboardState();
            MouseState = new MouseState();
            PreviousMouse = new MouseState();

            MousePosition = new Vector2();
            MousePoint = new Point();
            DragPosition = new Vector2();
        }

        public void Update(GameTime gameTime)
        {
            // Reset every frame; whatever sets it must set it again after each Update.
            MouseCaptured = false;

            PreviousMouse = MouseState;
            PreviousKeyboard = KeyboardState;

            KeyboardState = Keyboard.GetState();
            MouseState = Mouse.GetState();

            // Press edge only: the button is pressed now and was released last frame, so holding
            // the button gives true once.
            if (MouseState.LeftButton == ButtonState.Pressed && PreviousMouse.LeftButton == ButtonState.Released)
            {
                LeftClick = true;
            }
            else
            {
                LeftClick = false;
            }

            if (MouseState.RightButton == ButtonState.Pressed && PreviousMouse.RightButton == ButtonState.Released)
            {
                RightClick = true;
            }
            else
            {
                RightClick = false;
            }

            MousePosition = new Vector2(MouseState.X, MouseState.Y);
            // Inverting the camera matrix maps window pixels to world space; with a pure 2x zoom,
            // pixel (400, 300) becomes (200, 150).
            MousePosition = Vector2.Transform(MousePosition, Matrix.Invert(BaseGame.Camera.GetTransform()));

            MousePoint = new Point((int)MousePosition.X, (int)MousePosition.Y);

            if (MouseState.X == PreviousMouse.X && MouseState.Y == PreviousMouse.Y)
            {
                MouseStill += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                MouseStill = 0.0f;
            }

            if (LeftClick)
            {
                DragPosition = MousePosition;
            }

            // Last frame's edges are cleared before new ones are set, and a drag begun on frame N
            // becomes Dragging on frame N+1 only if the button is still held.
            if (DragEnd == true)
            {
                DragEnd = false;
            }

            if (DragBegin == true)
            {
                DragBegin = false;

                if (MouseState.LeftButton == ButtonState.Pressed)
                {
                    Dragging = true;
                }
            }

            if (MouseState.LeftButton == ButtonState.Pressed)
            {
                // The threshold is 10 world units from where the current press began.
                if (Dragging == false && Vector2.Distance(MousePosition, DragPosition) > 10)
                {
                    DragBegin = true;
                }
            }
            else
            {
                if (PreviousMouse.LeftButton == ButtonState.Pressed && Dragging == true)
                {
                    Dragging = false;
                    DragEnd = true;
                }
            }

            Scroll = -MouseState.ScrollWheelValue;
            // The wheel value is negated, and integer division by 120 counts whole steps, so
            // moving from 0 to 240 gives ScrollChange -240 and ScrollChangeTick -2, while a change
            // of 119 truncates to 0.
            ScrollTick = Scroll / 120;


            ScrollChange = Scroll - PreviousScroll;
            ScrollChangeTick = ScrollChange / 120;
            PreviousScroll = Scroll;
        }
    }
}
