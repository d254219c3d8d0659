/*
 * Starts the game: the constructor sets up a log and a folder under the user's application data,
 * reads options and the script, sizes the back buffer, and decides whether this machine needs
 * first-run configuration. The same probes for pixel shaders, 2048-pixel textures and memory set
 * static flags on BaseGame, which LoadContent reads to pick the texture quality, the splash
 * picture and whether a Testing screen or the menu music comes first. The ScreenManager is
 * registered as a game component in the constructor, so base.Update and base.Draw drive every
 * screen. Window resizes save the windowed size and lay every screen out again at the inner
 * resolution.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SymeMex;
using Microsoft.VisualBasic;

namespace DalbeNix
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Shared with BaseGame in LoadContent; its back buffer size and full-screen flag come from
        /// Options in the constructor.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and handed to BaseGame.SpriteBatch; Draw also uses it for the
        /// letterbox bars.
        /// </summary>
        SpriteBatch spriteBatch;
        ScreenManager Screens;
        /// <summary>
        /// Set in the constructor when the display, the adapter or the options file differs from
        /// what was saved last time; LoadContent reads it again to choose between the Testing
        /// screen and the menu music.
        /// </summary>
        bool FirstRun;
        /// <summary>
        /// The log is opened in the constructor and closed at the end of Initialize. XNA's
        /// Game.Initialize calls LoadContent, so LoadContent's lines are written before the log
        /// closes.
        /// </summary>
        LogManager Log = new LogManager(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FarmFables\\gamelog.txt");
        /// <summary>
        /// Draw adds one to TotalFrames each frame, and Update adds each frame's milliseconds to
        /// ElapsedTime; once a second of game time has gone by, Fps takes the frame count and both
        /// start again from zero.
        /// </summary>
        int TotalFrames;
        float ElapsedTime;
        int Fps;

        public Game1()
        {
            // The folder must exist before Log.Begin writes gamelog.txt inside it; the profiles
            // are loaded from the same folder.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FarmFables";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            Log.Begin();
            Log.Log("Game Started");

            Log.Log("Begin Init");

            graphics = new GraphicsDeviceManager(this);
            Log.Log("Graphics Device Manager Created");

            Window.AllowUserResizing = (true);

            // Options must be loaded before the back buffer is sized, because the sizes and the
            // override flags below are read from them.
            Options.Init();
            Log.Log("Options Init");
            Options.Load();
            Log.Log("Options Load");
            Script.Load();
            Log.Log("Script Load");

            if (Options.FullScreenActive)
            {
                graphics.PreferredBackBufferWidth = Options.FullWidth;
                Log.Log("Set Full Width to " + Options.FullWidth.Value);
                graphics.PreferredBackBufferHeight = Options.FullHeight;
                Log.Log("Set Full Height to " + Options.FullHeight.Value);
                Log.Log("Set FullScreen Mode");
            }
            else
            {
                graphics.PreferredBackBufferWidth = Options.WindowedWidth;
                Log.Log("Set Windowed Width to " + Options.WindowedWidth.Value);
                graphics.PreferredBackBufferHeight = Options.WindowedHeight;
                Log.Log("Set Windowed Height to " + Options.WindowedHeight.Value);
                Log.Log("Set Windowed Mode");
            }
            // ApplyChanges creates the device here, and the capability checks that follow read it.
            graphics.IsFullScreen = Options.FullScreenActive;
            graphics.ApplyChanges();
            Log.Log("Graphics Applied");

            // An override in Options replaces the hardware probe. Without one, the probe only ever
            // clears the flag: a 1.x or Unknown profile sets it false, and any other profile
            // leaves BaseGame's value as it was.
            if (Options.OverridePixelShaderSupport)
            {
                SymeMex.BaseGame.SupportsPixelShader = Options.SupportsPixelShader;
                Log.Log("Pixel Shader Support overriden to " + Options.SupportsPixelShader.Value);
            }
            else
            {
                Microsoft.Xna.Framework.Graphics.ShaderProfile shaderProfile = graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxPixelShaderProfile;
                Log.Log("Max Pixel Shader Profile is " + shaderProfile);
                if (shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_1 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_2 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_3 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_4 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.Unknown)
                {
                    SymeMex.BaseGame.SupportsPixelShader = false;
                    Log.Log("Pixel Shader Effect Not Supported");
                }
            }

            if (Options.Override2048TexturesSupport)
            {
                SymeMex.BaseGame.Supports2048Textures = Options.Supports2048Textures;
                Log.Log("2048 Textures Support overriden to " + Options.Supports2048Textures.Value);
            }
            else
            {
                Log.Log("Max Texture Width is " + graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureWidth);
                Log.Log("Max Texture Height is " + graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureHeight);
                // One side under 2048 is enough to count as unsupported; for example a device with
                // 2048×1024 textures fails on height.
                if (graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureWidth < 2048 || graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureHeight < 2048)
                {
                    SymeMex.BaseGame.Supports2048Textures = false;
                    Log.Log("2048 Textures Not Supported");
                }
            }

            if (Options.OverrideHasEnoughMemory)
            {
                SymeMex.BaseGame.HasEnoughRam = Options.HasEnoughMemory;
                Log.Log("Has Enough Ram overriden to " + Options.HasEnoughMemory.Value);
            }
            else
            {
                Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                ulong ram = info.TotalPhysicalMemory;
                Log.Log("Ram is " + ram);
                // The threshold is 650,000,000 bytes of physical memory, about 620 MiB. A 512 MiB
                // machine (536,870,912 bytes) gets false, and 1 GiB gets true.
                if (ram > 650000000)
                {
                    SymeMex.BaseGame.HasEnoughRam = true;
                    Log.Log("Has Enough Ram");
                }
                else
                {
                    SymeMex.BaseGame.HasEnoughRam = false;
                    Log.Log("Does Not Have Enough Ram");
                }
            }

            // Without 2048-pixel textures, BaseGame is given an extra 4:3 ratio; the same two
            // choices come back in SetByHeight on first run, on resize and in LoadContent.
            if (SymeMex.BaseGame.Supports2048Textures)
            {
                SymeMex.BaseGame.Init(this, graphics, 1024);
            }
            else
            {
                SymeMex.BaseGame.Init(this, graphics, 1024, 4f / 3f);
            }
            Log.Log("BaseGame Init");

            Settings1 settings = new Settings1();

            // The adapter's current display mode, that is the desktop size, together with the
            // adapter description, is compared with what Settings1 stored on the previous launch.
            int Width = graphics.GraphicsDevice.CreationParameters.Adapter.CurrentDisplayMode.Width;
            Log.Log("Display Width is " + Width);
            int Height = graphics.GraphicsDevice.CreationParameters.Adapter.CurrentDisplayMode.Height;
            Log.Log("Display Height is " + Height);
            string Device = graphics.GraphicsDevice.CreationParameters.Adapter.Description;
            Log.Log("Device is " + Device);

            // Any change of monitor size or graphics adapter, or a deleted options file, counts as
            // a first run. The new values are saved at once, so the next launch is not treated as
            // a first run again unless something changes.
            if (Width != settings.Width || Height != settings.Height || Device != settings.Device || !System.IO.File.Exists(Options.Manager.Filepath))
            {
                FirstRun = true;
                Log.Log("First Run");
                settings.Width = Width;
                settings.Height = Height;
                settings.Device = Device;
                settings.Save();
                Log.Log("Settings Saved");
            }

            if (FirstRun)
            {
                // On a first run Options are configured, saved and applied before the inner
                // resolution is set again. The constructor already set the back buffer from the
                // options it loaded, so this is where the configured values take over.
                Options.Configure();
                Log.Log("Options Configured");
                Options.Save();
                Log.Log("Options Saved");
                Options.Apply();
                Log.Log("Options Applied");
                if (SymeMex.BaseGame.Supports2048Textures)
                {
                    SymeMex.BaseGame.Resolution.SetByHeight(1024);
                }
                else
                {
                    SymeMex.BaseGame.Resolution.SetByHeight(1024, 4f / 3f);
                }
                Log.Log("Inner Resolution Set");
            }

            Content.RootDirectory = "Content";
            IsMouseVisible = true;

            Screens = new ScreenManager(this);
            // Added as a component, the screen manager is updated and drawn by base.Update and
            // base.Draw.
            Components.Add(Screens);

            Window.ClientSizeChanged += new EventHandler(Window_ClientSizeChanged);

            Log.Log("End Init");
        }

        /// <summary>
        /// Runs after every change to the window's client size.
        /// </summary>
        void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            // Only the windowed size is saved; a full-screen resize leaves Options.WindowedWidth
            // and WindowedHeight untouched.
            if (!graphics.IsFullScreen)
            {
                Options.WindowedWidth.Value = graphics.GraphicsDevice.Viewport.Width;
                Options.WindowedHeight.Value = graphics.GraphicsDevice.Viewport.Height;
                Options.Save();
            }
            
            // The inner resolution is worked out again before the screens read it below.
            if (SymeMex.BaseGame.Supports2048Textures)
            {
                SymeMex.BaseGame.Resolution.SetByHeight(1024);
            }
            else
            {
                SymeMex.BaseGame.Resolution.SetByHeight(1024, 4f / 3f);
            }

            // Every screen takes the new inner size, and then UpdateRectangle, Layout and
            // UpdateAll run in that order.
            foreach (GameScreen Screen in Screens.GetScreens())
            {
                Screen.Width = (int)SymeMex.BaseGame.Resolution.Inner.Width;
                Screen.Height = (int)SymeMex.BaseGame.Resolution.Inner.Height;
                Screen.UpdateRectangle();
                Screen.Layout();
                Screen.UpdateAll();
            }
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Initializes the components, including the ScreenManager, and calls LoadContent
            // before the log is closed on the next lines.
            base.Initialize();

            Log.Log("Game Initialized");
            Log.End();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            Log.Log("Begin Load");

            // Runs BaseGame.Init and the capability checks again with the same rules as the
            // constructor, so the flags that decide texture quality below come from this pass.
            if (SymeMex.BaseGame.Supports2048Textures)
            {
                SymeMex.BaseGame.Init(this, graphics, 1024);
            }
            else
            {
                SymeMex.BaseGame.Init(this, graphics, 1024, 4f / 3f);
            }
            Log.Log("BaseGame Init");

            // The High layout is chosen before any screen is created.
            Layouts.SetLayout(Layouts.High);
            Log.Log("Layout Set");

            if (Options.OverridePixelShaderSupport)
            {
                SymeMex.BaseGame.SupportsPixelShader = Options.SupportsPixelShader;
                Log.Log("Pixel Shader Support overriden to " + Options.SupportsPixelShader.Value);
            }
            else
            {
                Microsoft.Xna.Framework.Graphics.ShaderProfile shaderProfile = graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxPixelShaderProfile;
                Log.Log("Max Pixel Shader Profile is " + shaderProfile);
                if (shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_1 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_2 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_3 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_1_4 ||
                    shaderProfile == Microsoft.Xna.Framework.Graphics.ShaderProfile.Unknown)
                {
                    SymeMex.BaseGame.SupportsPixelShader = false;
                    Log.Log("Pixel Shader Effect Not Supported");
                }
            }

            if (Options.Override2048TexturesSupport)
            {
                SymeMex.BaseGame.Supports2048Textures = Options.Supports2048Textures;
                Log.Log("2048 Textures Support overriden to " + Options.Supports2048Textures.Value);
            }
            else
            {
                Log.Log("Max Texture Width is " + graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureWidth);
                Log.Log("Max Texture Height is " + graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureHeight);
                if (graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureWidth < 2048 || graphics.GraphicsDevice.GraphicsDeviceCapabilities.MaxTextureHeight < 2048)
                {
                    SymeMex.BaseGame.Supports2048Textures = false;
                    Log.Log("2048 Textures Not Supported");
                }
            }

            if (Options.OverrideHasEnoughMemory)
            {
                SymeMex.BaseGame.HasEnoughRam = Options.HasEnoughMemory;
                Log.Log("Has Enough Ram overriden to " + Options.HasEnoughMemory.Value);
            }
            else
            {
                Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                ulong ram = info.TotalPhysicalMemory;
                Log.Log("Ram is " + ram);
                if (ram > 650000000)
                {
                    SymeMex.BaseGame.HasEnoughRam = true;
                    Log.Log("Has Enough Ram");
                }
                else
                {
                    SymeMex.BaseGame.HasEnoughRam = false;
                    Log.Log("Does Not Have Enough Ram");
                }
            }

            // With 2048-pixel support no SetByHeight call is made here; the inner resolution stays
            // as BaseGame.Init or the first-run setup left it.
            if (!SymeMex.BaseGame.Supports2048Textures)
            {
                SymeMex.BaseGame.Resolution.SetByHeight(1024, 4f / 3f);
            }
            Log.Log("Inner Resolution Set");

            spriteBatch = new SpriteBatch(GraphicsDevice);
            Log.Log("SpriteBatch Created");

            // Screens cannot draw until BaseGame has the sprite batch and the screen manager, so
            // these must be set before any screen is added.
            SymeMex.BaseGame.SpriteBatch = spriteBatch;
            SymeMex.BaseGame.ScreenManager = Screens;

            Sounds.Init(this);
            Log.Log("Sounds Init");
            Sounds.Load();
            Log.Log("Sounds Loaded");

            Textures.Init();
            Log.Log("Textures Init");

            Fonts.Init(this);
            Log.Log("Fonts Init");

            // Texture level is chosen in this order: 2 when 2048-pixel textures are unsupported,
            // otherwise 1 when memory is short, otherwise 0 when Options.HighQuality is set, and 1
            // in every other case. For example, a 2048-capable 1 GiB machine without HighQuality
            // gets 1.
            if (!SymeMex.BaseGame.Supports2048Textures)
            {
                Textures.Base.Level = 2;
                Log.Log("Textures Set To VERY LOW");
            }
            else if (!SymeMex.BaseGame.HasEnoughRam)
            {
                Textures.Base.Level = 1;
                Log.Log("Textures Set To LOW");
            }
            else if (Options.HighQuality)
            {
                Textures.Base.Level = 0;
                Log.Log("Textures Set To HD");
            }
            else
            {
                Textures.Base.Level = 1;
                Log.Log("Textures Set To LOW");
            }
            // The level must be set before LoadAll.
            Textures.Base.LoadAll();
            Log.Log("Textures Loaded");

            // Profiles are the .save files in the same application-data folder as the log.
            SymeMex.BaseGame.Profiles = new ProfileManager<FarmProfile>(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FarmFables", false, "*.save");
            SymeMex.BaseGame.Profiles.Load();
            Log.Log("Profiles Loaded");

            // The current profile may be null, for example when no save file exists yet, so Apply
            // runs only when one was loaded.
            if (SymeMex.BaseGame.Profiles.CurrentProfile != null)
            {
                SymeMex.BaseGame.Profiles.CurrentProfile.Apply();
            }
            Log.Log("Current Profile Applied");

            Screens.AddScreen(new MainMenu(), PlayerIndex.One);

            // Machines without 2048-pixel textures get the splash picture from the Low folder.
            if (SymeMex.BaseGame.Supports2048Textures)
            {
                Screens.AddScreen(new SplashScreen(new TextureEntry("Story/bigfish")), PlayerIndex.One);
            }
            else
            {
                Screens.AddScreen(new SplashScreen(new TextureEntry("Low/Story/bigfish")), PlayerIndex.One);
            }

            // A first run on a machine that passes both the texture and the memory checks opens
            // the Testing screen and starts no music here. Every other launch plays the menu music
            // straight away.
            if (FirstRun && SymeMex.BaseGame.Supports2048Textures && SymeMex.BaseGame.HasEnoughRam)
            {
                Screens.AddScreen(new Testing(), PlayerIndex.One);
                Log.Log("Testing Added");
            }
            else
            {
                Sounds.MenuMusic.Play(2f);
                Log.Log("Music Played");
            }

            Log.Log("End Load");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // The layout and the BaseGame state are updated before base.Update runs the screens.
            Layouts.Update();

            SymeMex.BaseGame.Update(gameTime, true);
            Sounds.Update();

            ElapsedTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Example: at 60 frames a second, about 60 draws happen before ElapsedTime passes
            // 1000, so Fps becomes 60 and counting starts again from zero.
            if (ElapsedTime >= 1000)
            {
                Fps = TotalFrames;
                TotalFrames = 0;
                ElapsedTime = 0;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Counted here rather than in Update, so Fps measures drawn frames.
            TotalFrames++;

            GraphicsDevice.Clear(Color.Gray);
            // Screens draw first; the bars drawn after them cover anything that spills outside the
            // inner area.
            base.Draw(gameTime);

            spriteBatch.Begin();

            // Resolution.LetterBoxes holds the areas outside the inner resolution; each one is
            // filled in black with the blank texture.
            foreach (Microsoft.Xna.Framework.Rectangle Rect in SymeMex.BaseGame.Resolution.LetterBoxes)
            {
                spriteBatch.Draw(BaseGame.Blank, Rect, Color.Black);
            }

            spriteBatch.End();
        }
    }
}
