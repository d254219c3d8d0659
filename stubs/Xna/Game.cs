// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// the game loop, its window (a Windows Forms form), components and the graphics device manager.
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; internal set; }
        public TimeSpan TotalGameTime { get; internal set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Game game;

        internal GameServiceContainer(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// The one service XNA itself registers: the graphics device manager.
        /// </summary>
        public object GetService(Type serviceType)
        {
            // Any other service type gives null, and nothing can be registered in this stub,
            // unlike XNA's container, whose AddService and RemoveService let the game add its own
            // services.
            return serviceType == typeof(IGraphicsDeviceService) ? game.GraphicsManager : null;
        }
    }

    public sealed class GameComponentCollection : Collection<GameComponent>
    {
    }

    public class GameComponent
    {
        public Game Game { get; private set; }

        public GameComponent(Game game)
        {
            Game = game;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game)
        {
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return Game.GraphicsDevice; }
        }

        /// <summary>
        /// As in XNA, a drawable component loads its content when it is initialized.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (GraphicsDevice != null)
            {
                LoadContent();
            }
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        internal void Unload()
        {
            UnloadContent();
        }
    }

    /// <summary>
    /// The form the game draws into. It paints only the back buffer and records the keys held
    /// down and the wheel turns for Keyboard and Mouse.
    /// </summary>
    internal sealed class GameForm : Form
    {
        internal static GameForm Current;
        internal readonly bool[] KeysDown = new bool[256];
        internal int Wheel;
        internal GraphicsDevice Device;

        internal GameForm()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
            Text = "Game";
            Current = this;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Device != null)
            {
                Device.Present(e.Graphics, ClientSize);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            SetKey(e.KeyCode, true);
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            SetKey(e.KeyCode, false);
            base.OnKeyUp(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            Array.Clear(KeysDown, 0, KeysDown.Length);
            base.OnDeactivate(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Wheel += e.Delta;
            base.OnMouseWheel(e);
        }

        void SetKey(System.Windows.Forms.Keys key, bool down)
        {
            // Windows Forms reports either shift key as ShiftKey; XNA tells them apart.
            int code = key == System.Windows.Forms.Keys.ShiftKey ? 160 : (int)key;
            if (code < KeysDown.Length)
            {
                KeysDown[code] = down;
            }
        }
    }

    public class GameWindow
    {
        internal readonly GameForm Form = new GameForm();
        bool allowUserResizing;
        internal bool FullScreen;

        internal GameWindow()
        {
            UpdateBorder();
        }

        public IntPtr Handle
        {
            get { return Form.Handle; }
        }

        public bool AllowUserResizing
        {
            get { return allowUserResizing; }
            set
            {
                allowUserResizing = value;
                UpdateBorder();
            }
        }

        public event EventHandler ClientSizeChanged;

        internal void UpdateBorder()
        {
            Form.MaximizeBox = allowUserResizing && !FullScreen;
            Form.FormBorderStyle = FullScreen ? FormBorderStyle.None : allowUserResizing ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
        }

        internal void OnClientSizeChanged()
        {
            if (ClientSizeChanged != null)
            {
                ClientSizeChanged(this, EventArgs.Empty);
            }
        }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager GraphicsManager;
        bool exiting;
        bool resetElapsed;

        public Game()
        {
            Window = new GameWindow();
            Services = new GameServiceContainer(this);
            Content = new ContentManager(Services);
            Components = new GameComponentCollection();
            Window.Form.Activated += delegate { IsActive = true; };
            Window.Form.Deactivate += delegate { IsActive = false; };
            Window.Form.FormClosed += delegate { exiting = true; };
            Window.Form.ClientSizeChanged += delegate { OnUserResize(); };
        }

        public GameWindow Window { get; private set; }
        public GameServiceContainer Services { get; private set; }
        public ContentManager Content { get; set; }
        public GameComponentCollection Components { get; private set; }

        /// <summary>
        /// True while the window has the focus; it starts true when the window is shown.
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Kept only: the window always shows the system pointer.
        /// </summary>
        public bool IsMouseVisible { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return GraphicsManager == null ? null : GraphicsManager.GraphicsDevice; }
        }

        /// <summary>
        /// Runs the loop at a fixed step of 1/60 s: window events, then Update and Draw, then the
        /// frame is shown. A slow frame delays the next one instead of being caught up.
        /// </summary>
        public void Run()
        {
            if (GraphicsDevice == null)
            {
                GraphicsManager.ApplyChanges();
            }
            Initialize();
            Window.Form.Show();
            IsActive = true;

            TimeSpan step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            GameTime time = new GameTime();
            time.ElapsedGameTime = step;
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan next = TimeSpan.Zero;
            while (!exiting)
            {
                Application.DoEvents();
                if (exiting)
                {
                    break;
                }
                TimeSpan now = clock.Elapsed;
                if (resetElapsed)
                {
                    next = now;
                    resetElapsed = false;
                }
                if (now < next)
                {
                    Thread.Sleep(Math.Max(1, (int)(next - now).TotalMilliseconds));
                    continue;
                }
                next = next + step < now ? now : next + step;

                time.TotalGameTime += step;
                Update(time);
                if (exiting)
                {
                    break;
                }
                Draw(time);
                GraphicsDevice.Present(Window.Form);
            }

            foreach (GameComponent component in Components)
            {
                if (component is DrawableGameComponent)
                {
                    ((DrawableGameComponent)component).Unload();
                }
            }
            UnloadContent();
            if (!Window.Form.IsDisposed)
            {
                Window.Form.Close();
            }
        }

        public void Exit()
        {
            exiting = true;
        }

        public void ResetElapsedTime()
        {
            resetElapsed = true;
        }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in new Collection<GameComponent>(Components))
            {
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            // Every component is updated, in list order, each frame. XNA instead skips components
            // whose Enabled is false and sorts the rest by UpdateOrder.
            foreach (GameComponent component in new Collection<GameComponent>(Components))
            {
                component.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (GameComponent component in new Collection<GameComponent>(Components))
            {
                // Every drawable component is drawn, in list order. XNA instead skips those that
                // are not Visible and sorts the rest by DrawOrder.
                if (component is DrawableGameComponent)
                {
                    ((DrawableGameComponent)component).Draw(gameTime);
                }
            }
        }

        public void Dispose()
        {
            // Only the form is disposed. The graphics device and the components are left as they
            // are, whereas XNA's Game.Dispose also disposes its components and the graphics device
            // manager.
            Window.Form.Dispose();
        }

        /// <summary>
        /// A resize of the window by the user resizes the back buffer and the viewport, then
        /// raises Window.ClientSizeChanged. Sizes set by ApplyChanges already match and pass.
        /// </summary>
        void OnUserResize()
        {
            System.Drawing.Size size = Window.Form.ClientSize;
            if (GraphicsDevice == null || Window.FullScreen || size.Width <= 0 || size.Height <= 0 ||
                (size.Width == GraphicsDevice.Viewport.Width && size.Height == GraphicsDevice.Viewport.Height))
            {
                return;
            }
            GraphicsDevice.Resize(size.Width, size.Height);
            Window.OnClientSizeChanged();
        }
    }

    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.GraphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }

        /// <summary>
        /// Creates the device on the first call, sizes the back buffer to the preferred size and
        /// fits the window to it; full screen makes the window cover the screen.
        /// </summary>
        public void ApplyChanges()
        {
            if (GraphicsDevice == null)
            {
                GraphicsDevice = new GraphicsDevice();
                game.Window.Form.Device = GraphicsDevice;
            }
            GraphicsDevice.Resize(PreferredBackBufferWidth, PreferredBackBufferHeight);

            Form form = game.Window.Form;
            game.Window.FullScreen = IsFullScreen;
            game.Window.UpdateBorder();
            if (IsFullScreen)
            {
                form.WindowState = FormWindowState.Normal;
                // Full screen here is a borderless window laid over the primary screen at its
                // current display resolution. XNA instead switches the display into a full screen
                // mode at the back buffer size.
                form.Bounds = Screen.PrimaryScreen.Bounds;
            }
            else
            {
                form.ClientSize = new System.Drawing.Size(PreferredBackBufferWidth, PreferredBackBufferHeight);
            }
        }
    }
}
