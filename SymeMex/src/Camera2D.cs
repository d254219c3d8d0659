/*
 * Keeps a 2D camera's position, rotation and zoom, and turns them into a matrix used for drawing
 * and for mapping the mouse back to world space. Position is the world point placed at the centre
 * of the resolution manager's outer area, and the scale is the shared RenderScale plus Zoom.
 * HandleInput reads BaseGame's keyboard and mouse snapshots, so BaseGame.Update must run first in
 * the frame.
 */
using Microsoft.Xna.Framework;
using ProjectMercury.Renderers;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public class Camera2D
    {
        protected float _zoom; // Camera Zoom
        public Matrix _transform; // Matrix Transform
        public Vector2 _pos; // Camera Position
        protected float _rotation; // Camera Rotation

		ResolutionManager Resolution;

        public float Zoom;
        
        public Camera2D(ResolutionManager resolution)
        {
            _zoom = 1.0f;
            _rotation = 0.0f;
            _pos = Vector2.Zero;

			Resolution = resolution;
        }

        // Sets and gets camera rotation
        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public void Move(Vector2 amount)
        {
            _pos += amount;
        }

        // Sets and gets position of the camera
        public Vector2 Position
        {
            get { return _pos; }
            set { _pos = value; }
        }

        // Gets the matrix transform which will be applied to SpriteBatch
        public Matrix GetTransform()
        {
            // Order matters: shift Position to the origin, rotate about it, scale, then move the
            // origin to the centre of Outer. Zoom is added to the scale, so RenderScale 1 and Zoom
            // 0.06 give a scale of 1.06.
            _transform =	Matrix.CreateTranslation(new Vector3(-_pos.X, -_pos.Y, 0)) *
							Matrix.CreateRotationZ(Rotation) *
							Matrix.CreateScale((Resolution.RenderScale + Zoom), (Resolution.RenderScale + Zoom), 1) *
							Matrix.CreateTranslation(new Vector3(Resolution.Outer.Width * 0.5f, Resolution.Outer.Height * 0.5f, 0));
            return _transform;
        }

        /// <summary>
        /// Movement is a fixed 2 world units and rotation a fixed 0.02 radians per call, so speed
        /// depends on how often this is called.
        /// </summary>
        public void HandleInput()
        {
            //Keyboard Movement
            if (BaseGame.KeyboardState.IsKeyDown(Keys.W))
                Move(new Vector2(0, -2));
            if (BaseGame.KeyboardState.IsKeyDown(Keys.S))
                Move(new Vector2(0, 2));
            if (BaseGame.KeyboardState.IsKeyDown(Keys.A))
                Move(new Vector2(-2, 0));
            if (BaseGame.KeyboardState.IsKeyDown(Keys.D))
                Move(new Vector2(2, 0));

            if (BaseGame.KeyboardState.IsKeyDown(Keys.Q))
                Rotation -= 0.02f;
            if (BaseGame.KeyboardState.IsKeyDown(Keys.E))
                Rotation += 0.02f;

            // Z and X change RenderScale on the shared ResolutionManager, not just this camera's
            // zoom.
            if (BaseGame.KeyboardState.IsKeyDown(Keys.Z))
                Resolution.RenderScale += 0.02f;
            if (BaseGame.KeyboardState.IsKeyDown(Keys.X))
                Resolution.RenderScale -= 0.02f;

            // Zoom is recomputed from the absolute wheel value on each call rather than
            // accumulated; a wheel value of 120 gives 0.06.
            Zoom = BaseGame.MouseState.ScrollWheelValue * 0.0005f;

            // Panning needs the middle button held in both snapshots. The camera moves opposite to
            // the mouse delta in screen pixels, so the view follows the cursor one-to-one only at
            // scale 1 with no rotation.
            if (BaseGame.MouseState.MiddleButton == ButtonState.Pressed && BaseGame.PreviousMouse.MiddleButton == ButtonState.Pressed)
            {
                int xdif = BaseGame.MouseState.X - BaseGame.PreviousMouse.X;
                int ydif = BaseGame.MouseState.Y - BaseGame.PreviousMouse.Y;
                Position = new Vector2(Position.X - xdif, Position.Y - ydif);
            }
        }
    }
}
