/*
 * Holds process-wide game state as static fields and refreshes the input part of it once per
 * frame. An Init overload must run before Update, because Update maps the mouse through the
 * camera's transform and Init creates that camera along with a 1×1 white texture. Update snapshots
 * the keyboard and mouse, derives one-frame click, drag and scroll signals from the change since
 * the previous call, and counts frames for an FPS figure. Readers of these fields see values for
 * the current frame only after Update has run in it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public static class BaseGame
    {
        public static Game Game;
        public static GraphicsDeviceManager Graphics;
        public static ScreenManager ScreenManager;
        public static String Log = "";
        
        public static System.Random Random = new Random();
        public static GameTime GameTime;
        public static SpriteBatch SpriteBatch;
        public static Font Font;
        public static Font Font2;
        public static Font Font3;
        public static Font Font4;
        public static Font Font5;
        public static Font Font6;
        public static Camera2D Camera;
        public static Profiles Profiles;

        public static KeyboardState PreviousKeyboard;
        public static MouseState PreviousMouse;
        public static KeyboardState KeyboardState;
        public static MouseState MouseState;
        public static bool LeftClick = false;
        public static bool RightClick = false;
        public static Vector2 MousePosition = new Vector2();
        public static Point MousePoint = new Point();
        public static bool MouseCaptured = false;
        public static float MouseStill = 0f;
        public static Vector2 DragPosition = new Vector2();
        public static bool DragBegin = false;
        public static bool Dragging = false;
        public static bool DragEnd = false;
        public static int Scroll = 0;
        public static int ScrollTick = 0;
        public static int ScrollChange = 0;
        public static int ScrollChangeTick = 0;
        public static int PreviousScroll = 0;
        public static Texture2D Blank;

		public static ResolutionManager Resolution;

        public static bool SupportsPixelShader = true;
        public static bool Supports2048Textures = true;
        public static bool HasEnoughRam = true;

        private static int TotalFrames;
        private static float ElapsedTime;
        public static int Fps;

        public static void Init(Game game, GraphicsDeviceManager graphics)
        {
            Game = game;
            Graphics = graphics;
            // This overload creates no ResolutionManager; the camera gets whatever Resolution
            // already holds.
            Camera = new Camera2D(Resolution);
            Blank = TextureCreator.SolidColor(graphics.GraphicsDevice, Color.White, 1, 1);
        }

        public static void Init(Game game, GraphicsDeviceManager graphics, int width, int height)
        {
            Game = game;
            Graphics = graphics;
			Resolution = new ResolutionManager(graphics, width, height);
            Camera = new Camera2D(Resolution);
            Blank = TextureCreator.SolidColor(graphics.GraphicsDevice, Color.White, 1, 1);
        }

		public static void Init(Game game, GraphicsDeviceManager graphics, int height)
		{
			Game = game;
			Graphics = graphics;
			Resolution = new ResolutionManager(graphics, height);
			Camera = new Camera2D(Resolution);
			Blank = TextureCreator.SolidColor(graphics.GraphicsDevice, Color.White, 1, 1);
		}

		public static void Init(Game game, GraphicsDeviceManager graphics, int height, float maxratio)
		{
			Game = game;
			Graphics = graphics;
			Resolution = new ResolutionManager(graphics, height, maxratio);
			Camera = new Camera2D(Resolution);
			Blank = TextureCreator.SolidColor(graphics.GraphicsDevice, Color.White, 1, 1);
		}

		public static void Update(GameTime gameTime)
		{
			Update(gameTime, false);
		}

        public static void Update(GameTime gameTime, bool animate)
        {
            GameTime = gameTime;
            // Cleared at the start of every frame, so any code that sets it affects only the rest
            // of that frame.
            MouseCaptured = false;
            // The previous states must be copied before new ones are read. The first call compares
            // against default states.
            PreviousMouse = MouseState;
            PreviousKeyboard = KeyboardState;
            KeyboardState = Keyboard.GetState();
            MouseState = Mouse.GetState();
            // Click flags are edge-triggered: true only on the frame the button goes from released
            // to pressed, and false while it is held.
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
            // MousePosition is in world coordinates. The screen position is mapped through the
            // inverse of the camera transform, so it follows camera position, rotation and zoom.
            MousePosition = Vector2.Transform(MousePosition, Matrix.Invert(Camera.GetTransform()));
            MousePoint = new Point((int)MousePosition.X, (int)MousePosition.Y);
            // MouseStill counts the seconds the raw screen position has not changed, and resets to
            // zero on any movement.
            if (MouseState.X == PreviousMouse.X && MouseState.Y == PreviousMouse.Y)
            {
                MouseStill += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                MouseStill = 0f;
            }
            // A fresh left click records the drag anchor, in world units.
            if (LeftClick)
            {
                DragPosition = MousePosition;
            }
            // Drag sequence: while the button is held, moving more than 10 world units from the
            // anchor sets DragBegin. The next Update clears it and sets Dragging if the button is
            // still held. Releasing while Dragging sets DragEnd, which the following Update
            // clears. DragBegin and DragEnd are therefore each true for one frame.
            if (DragEnd)
                DragEnd = false;
            if (DragBegin)
            {
                DragBegin = false;
                if (MouseState.LeftButton == ButtonState.Pressed)
                    Dragging = true;
            }
            if (MouseState.LeftButton == ButtonState.Pressed)
            {
                // Distance is measured after the camera transform, so at a higher zoom more screen
                // pixels of movement are needed to start a drag.
                if (!Dragging && Vector2.Distance(MousePosition, DragPosition) > 10f)
                    DragBegin = true;
            }
            else
            {
                if (PreviousMouse.LeftButton == ButtonState.Pressed && Dragging)
                {
                    Dragging = false;
                    DragEnd = true;
                }
            }
            // The wheel value is negated and then divided by 120 with integer division, which
            // truncates toward zero. A wheel value of 360 gives Scroll -360 and ScrollTick -3; a
            // wheel value of -250 gives Scroll 250 and ScrollTick 2.
            Scroll = -MouseState.ScrollWheelValue;
            ScrollTick = Scroll / 120;
            // ScrollChange is the difference from the previous Update. On the first call it is
            // measured against zero.
            ScrollChange = Scroll - PreviousScroll;
            ScrollChangeTick = ScrollChange / 120;
            PreviousScroll = Scroll;

            // ElapsedTime is reset to zero rather than reduced by 1000, so the overshoot past one
            // second is dropped. Fps is the frame count of that window.
            TotalFrames++;
            ElapsedTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (ElapsedTime >= 1000)
            {
                Fps = TotalFrames;
                TotalFrames = 0;
                ElapsedTime = 0;
            }
        }
    }
}
