/*
 * Game screens for a splash-image sequence, a silent frame-rate trial on a test stage, a
 * stage-complete popup and a gold-star celebration popup, plus a small sprite wrapper for
 * products. Each screen follows the same life cycle: the constructor builds text and sprites,
 * Activate creates a ContentManager and registers animations only when the instance is not
 * preserved, Update advances animations and particles, and Draw renders inside one SpriteBatch
 * Begin/End pair using the camera transform. Transitions are rendered by scaling colours and
 * opacities with TransitionInOut.Value. The stage-complete screen can push the gold-star popup on
 * top of itself and, for a final stage, chain into a click-through splash sequence.
 */
using System;
using System.Collections.Generic;
using SymeMex;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Content;

namespace DalbeNix
{
    /// <summary>
    /// Shows one image per screen instance and hands the remaining queue to a fresh SplashScreen,
    /// so a sequence of N textures becomes N chained screens, each with its own 2-second fade in
    /// and out.
    /// </summary>
    class SplashScreen : GameScreen
    {
        public Sprite Background;
        /// <summary>
        /// Filled by the constructors; the queue-taking constructor stores the caller's queue
        /// itself, so every screen in a chain dequeues from the same shared object.
        /// </summary>
        Queue<TextureEntry> Textures = new Queue<TextureEntry>();
        ContentManager Content;

        /// <summary>
        /// When true, the screen advances only on a left click inside its rectangle; when false, it
        /// advances once the animation clock passes 4.
        /// </summary>
        bool WaitForClick;

        /// <summary>
        /// The one- to four-texture constructors all enqueue in argument order, so texture1 is
        /// shown first; the overloads without the flag chain to these with false.
        /// </summary>
        public SplashScreen(TextureEntry texture, bool waitforclick)
        {
            TransitionInTime = 2f;
            TransitionOutTime = 2f;
            Textures.Enqueue(texture);
            WaitForClick = waitforclick;
        }
        public SplashScreen(TextureEntry texture)
            : this(texture, false)
        { }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2, bool waitforclick)
        {
            TransitionInTime = 2f;
            TransitionOutTime = 2f;
            Textures.Enqueue(texture1);
            Textures.Enqueue(texture2);
            WaitForClick = waitforclick;
        }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2)
            : this(texture1, texture2, false)
        { }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2, TextureEntry texture3, bool waitforclick)
        {
            TransitionInTime = 2f;
            TransitionOutTime = 2f;
            Textures.Enqueue(texture1);
            Textures.Enqueue(texture2);
            Textures.Enqueue(texture3);
            WaitForClick = waitforclick;
        }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2, TextureEntry texture3)
            : this(texture1, texture2, texture3, false)
        { }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2, TextureEntry texture3, TextureEntry texture4, bool waitforclick)
        {
            TransitionInTime = 2f;
            TransitionOutTime = 2f;
            Textures.Enqueue(texture1);
            Textures.Enqueue(texture2);
            Textures.Enqueue(texture3);
            Textures.Enqueue(texture4);
            WaitForClick = waitforclick;
        }
        public SplashScreen(TextureEntry texture1, TextureEntry texture2, TextureEntry texture3, TextureEntry texture4)
            : this(texture1, texture2, texture3, texture4, false)
        { }

        /// <summary>
        /// Used when advancing a chain, so the new screen keeps both the already-shrunk queue and
        /// the click mode.
        /// </summary>
        public SplashScreen(Queue<TextureEntry> textures, bool waitforclick)
        {
            TransitionInTime = 2f;
            TransitionOutTime = 2f;
            Textures = textures;
            WaitForClick = waitforclick;
        }
        public SplashScreen(Queue<TextureEntry> textures)
            : this(textures, false)
        { }

        /// <summary>
        /// Loads and removes the front texture, so the queue is one shorter by the time Update
        /// passes it on. For example, with four textures the first screen leaves three, and the
        /// fourth screen leaves none, which ends the chain.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                Content = new ContentManager(BaseGame.Game.Services);
                Content.RootDirectory = "Content";

                // Peek throws InvalidOperationException on an empty queue, so a screen must never
                // be constructed with zero textures.
                Textures.Peek().Load(0, Content);
                Background = new Sprite(Textures.Dequeue());
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        public override void Unload()
        {
            // Releases everything loaded through this screen's own ContentManager, including the
            // background texture.
            Content.Unload();
        }

        /// <summary>
        /// Both branches end the same way: a non-empty queue starts the next screen with the shared
        /// queue, while an empty queue simply exits this one.
        /// </summary>
        public override void Update()
        {
            if (WaitForClick)
            {
                // The click has to land inside this screen's Rectangle; clicks elsewhere are
                // ignored and the image stays up indefinitely.
                if (BaseGame.LeftClick && Rectangle.Contains(BaseGame.MousePosition))
                {
                    if (Textures.Count > 0)
                        GoTo(new SplashScreen(Textures, WaitForClick), true);
                    else
                        ExitScreen();
                }
            }
            else
                if (AnimationManager.Current > 4)
                {
                    // Automatic mode: once the clock exceeds 4, the next screen is started, or
                    // this one exits on the last image.
                    if (Textures.Count > 0)
                        GoTo(new SplashScreen(Textures, WaitForClick), true);
                    else
                        ExitScreen();
                }
        }

        public override void HandleInput()
        {
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            // The draw order is a black backdrop, then the image fitted proportionally, then a
            // black veil whose strength is 1 - TransitionInOut.Value, so the image appears to fade
            // from and to black.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // Fills the whole rectangle with black first, so letterbox margins left by
            // proportional fitting stay black.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, Color.Black);

            Background.DrawInRectangleProportional(spriteBatch, Rectangle.Rectangle, true);

            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));

            spriteBatch.End();
        }
    }
    /// <summary>
    /// Runs a configured test stage with all audio muted and counts frames. Once the clock passes
    /// 10, it turns off high quality if the frame rate is below 40, restores the audio levels and
    /// exits.
    /// </summary>
    class Testing : GameScreen
    {
        /// <summary>
        /// Hold the user's audio levels while they are forced to zero for the trial; both exit
        /// paths write them back.
        /// </summary>
        private float music = 1;
        private float nature = 1;
        private float effects = 1;
        public Testing()
        {
            music = Options.Music;
            nature = Options.Nature;
            effects = Options.Effects;

            // Muting happens after the levels are copied above; reversing the order would save
            // zeros and restore silence.
            Options.Music.Value = 0;
            Options.Nature.Value = 0;
            Options.Effects.Value = 0;

            TransitionInTime = 1;
            TransitionOutTime = 1;
            // Builds a fixed stage definition with every listed plant, animal and factory, ample
            // products and goals, so the trial renders a busy scene.
            StageEntry entry = new StageEntry(0, "Testing", 600, 4000000, 2, 5, 8, true, 8);
            entry.SetAllowedUpTo(Data.Cow, Data.StrawberryPlant, Data.Cakemaker);
            entry.StartingAnimals.Set(30, 25, 20);
            entry.StartingPlants.Set(new int[, ]{{(int)Data.GrassPlant, (int)Data.CornPlant, (int)Data.SugarBeetPlant, (int)Data.GrassPlant, (int)Data.CornPlant},
                                                                    {(int)Data.WheatPlant, (int)Data.BambooPlant, (int)Data.StrawberryPlant, (int)Data.WheatPlant, (int)Data.BambooPlant}});
            
            entry.StartingFactories.Set(Data.Storage, Data.Mill, Data.Oven, Data.Pastamaker, Data.Oilmaker, Data.Spinnery, Data.Weaving, Data.Buttermaker);
            // SetAll gives every product 100 first; SetSome then raises only grass to 20000, so
            // the order of these two calls matters.
            entry.StartingProducts.SetAll(100);
            entry.StartingProducts.SetSome((int)Data.Grass, 20000);
            entry.SetGoals(Data.Egg, 1000000, Data.Jam, 5, Data.Tart, 5, Data.Milkshake, 5, Data.Cake, 5);
            entry.SetClimate(Season.Spring, 1.0f, 1.00f, 1.00f);
            // The stage is created here but activated only in Activate, and it is given the global
            // screen manager directly.
            Stage = new Stage(entry);
            Stage.ScreenManager = BaseGame.ScreenManager;

            Loading = new Text(BaseGame.Font4, AnimationManager, "Loading...");
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // The stage's transition animation is added to this screen's AnimationManager so
                // that this screen's updates advance it; TransitionIn then starts that fade.
                Stage.Activate(false);
                Stage.Layout();
                
                AnimationManager.AddAnimation(Stage.TransitionInOut);
                Stage.TransitionIn();
            }
        }

        public override void Layout()
        {
            
        }

        public override void Unload()
        {
            Stage.Unload();
        }

        public override void Update()
        {
            Stage.BaseUpdate();
            Stage.Update();

            // Checked on every update once the clock passes 10. Fps holds the frame count from the
            // most recently completed one-second window.
            if (AnimationManager.Current > 10)
            {
                if (Fps < 40)
                {
                    // Only the slow branch persists options, so the high-quality switch and the
                    // restored levels are saved; the fast branch restores levels in memory without
                    // calling Save.
                    Options.SetHighQuality(false);
                    Options.Music.Value = music;
                    Options.Nature.Value = nature;
                    Options.Effects.Value = effects;
                    Options.Save();
                    Sounds.Music.Stop();
                    Sounds.Wind.Stop();
                    Sounds.Bird.Stop();
                    Sounds.Rain.Stop();
                    Sounds.MenuMusic.Play(2);
                    ExitScreen();
                }
                else
                {
                    // Same restore-and-exit sequence as above, minus the quality change and the
                    // save.
                    Options.Music.Value = music;
                    Options.Nature.Value = nature;
                    Options.Effects.Value = effects;
                    Sounds.Music.Stop();
                    Sounds.Wind.Stop();
                    Sounds.Bird.Stop();
                    Sounds.Rain.Stop();
                    Sounds.MenuMusic.Play(2);
                    ExitScreen();
                }
            }



            // Fps is Draw calls per window. Draw increments TotalFrames, and here milliseconds
            // accumulate until they reach 1000. For example, 55 draws in a window ending at 1003
            // ms gives Fps = 55. ElapsedTime then restarts at 0, so the 3 extra ms are not carried
            // into the next window.
            ElapsedTime += (float)BaseGame.GameTime.ElapsedGameTime.TotalMilliseconds;
            if (ElapsedTime >= 1000.0f)
            {
                Fps = TotalFrames;
                TotalFrames = 0;
                ElapsedTime = 0;
            }
        }

        public override void HandleInput()
        {
        }



        /// <summary>
        /// These counters are private to the trial and are driven by the Draw/Update pair as
        /// described in Update.
        /// </summary>
        int TotalFrames;
        float ElapsedTime;
        int Fps;

        Stage Stage;

        Text Loading;

        public override void Draw()
        {
            TotalFrames++;

            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            // The stage draws itself first with its own batch; this screen's batch then darkens it
            // by a fixed 0.3 and places the loading text on top.
            Stage.Draw();

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, BaseGame.Camera.GetTransform());

            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 0.3f));

            Loading.Draw(spriteBatch);

            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));

            spriteBatch.End();
        }
    }
    /// <summary>
    /// A popup celebration screen. Two flower emitters and two star emitters circle the centre,
    /// extra stars burst at random points, and sixteen rotated rays surround a pulsing, rocking
    /// star. A left click after the fade-in fades out the sounds and closes it.
    /// </summary>
    class GoldStar : GameScreen
    {
        public Text Name;
        public Text Congrats;
        public Flowers flowers;
        Stars stars;
        Sprite Star;
        Sprite Ray;

        /// <summary>
        /// A linear 0 to 1 sweep reused as the orbit angle fraction for all four emitters.
        /// </summary>
        LinearFloatManager orbit = new LinearFloatManager(0);
        /// <summary>
        /// Pulses 0 to 1 to 0, 0.1 seconds each way, and is rescaled in Update to a star-emitter
        /// radius between 350 and 400.
        /// </summary>
        FloatManager rad = new FloatManager(0);
        /// <summary>
        /// Swings between -1 and 1 over 1 second each way; Update scales it by 0.05 to rock the
        /// star by at most 0.05 radians either side.
        /// </summary>
        FloatManager rot = new FloatManager(0);

        ContentManager Content;

        public GoldStar()
        {
            flowers = new Flowers(BaseGame.Graphics, AnimationManager);
            stars = new Stars(BaseGame.Graphics, AnimationManager);
            // Marks the screen as a popup and keeps it updating every frame.
            Popup = true;
            AlwaysUpdating = true;
            TransitionInTime = 1f;
            TransitionOutTime = 1;
            Name = new Text(BaseGame.Font6, AnimationManager, "You Got A New Gold Star!", ImageOrigin.TopLeft);
            Name.Position = new Vector2(0, 100 + Rectangle.Top);
            Congrats = new Text(BaseGame.Font6, AnimationManager, "Congratulations!", ImageOrigin.TopLeft);
            Congrats.Position = new Vector2(0, Rectangle.Bottom - 100);
            Star = new Sprite(Textures.Stage.CompletedStar, AnimationManager);
            Star.Position = new Vector2(0, 0);
            // The star grows from scale 0 to 1 on entry; after that growth stops, Update keeps it
            // pulsing between 0.95 and 1.
            Star.ScaleFromTo(0, 1f, 1f);
            Ray = new Sprite(Textures.Stage.Ray, ImageOrigin.Center);
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                Content = new ContentManager(ScreenManager.Game.Services, "Content");

                flowers.LoadContent(Content);
                stars.LoadContent(Content);
                
                AnimationManager.AddAnimation(orbit);
                // orbit runs 0 to 1 over 3 seconds and is restarted from 0 whenever it stops, so it
                // drives one full orbit of the particle emitters every 3 seconds.
                orbit.MoveTo(1, 3f);

                AnimationManager.AddAnimation(rad);
                // AddMove queues a second leg after the first, giving one out-and-back pulse;
                // Update re-issues the pair whenever it finishes.
                rad.MoveTo(1, 0.1f);
                rad.AddMove(0, 0.1f);
                    
                AnimationManager.AddAnimation(rot);
                // The first swing starts from -1; later swings in Update only queue MoveTo 1 then
                // back to -1, continuing from wherever the value rests.
                rot.MoveFromTo(-1, 1f, 1f);
                rot.AddMove(-1, 1f);

                // All three sounds start together here and are stopped together with a 1-second
                // fade in HandleInput.
                Sounds.Fanfare.Play();
                Sounds.Star.Play();
                Sounds.Clapping.Play();
            }
        }

        public override void Layout()
        {
            
        }

        public override void Unload()
        {
            Content.Unload();
        }

        public override void Update()
        {
            // Spins the ray fan slowly by 0.005 radians per update; Draw adds and then removes its
            // per-ray offsets around this base angle.
            Ray.Rotation -= 0.005f;
            if (Ray.Rotation <= float.MinValue)
                Ray.Rotation = 0;

            // Each looping animation is restarted as soon as it stops, so the motion never freezes
            // while the popup is open.
            if (!rot.Moving)
            {
                rot.MoveTo(1, 1f);
                rot.AddMove(-1, 1f);
            }
            if (!orbit.Moving)
            {
                orbit.MoveFromTo(0, 1, 3f);
            }
            if (!rad.Moving)
            {
                rad.MoveTo(1, 0.1f);
                rad.AddMove(0, 0.1f);
            }
            // Waits for the entry scale-up from the constructor to finish before starting the
            // breathing pulse.
            if (!Star.Scaling)
            {
                Star.ScaleTo(0.95f, 1f);
                Star.AddScale(1f, 1f);
            }
            Star.Rotation = rot.Value * 0.05f;

            float cx = 0;
            float cy = 0;
            double t = 0;
            float x, y;
            int radius = 250;

            // Two flower emitters sit opposite each other (offset by π) on a 250-unit circle
            // around the origin; at orbit 0.25 they are at (0, 250) and (0, -250).
            t = (orbit.Value) * 2 * Math.PI;
            x = (float)(cx + radius * Math.Cos(t));
            y = (float)(cy + radius * Math.Sin(t));

            flowers.Trigger(x, y);

            t = ((orbit.Value) * 2 * Math.PI) + Math.PI;
            x = (float)(cx + radius * Math.Cos(t));
            y = (float)(cy + radius * Math.Sin(t));

            flowers.Trigger(x, y);



            // Example: rad.Value 0.5 gives (int)(25) + 350 = 375, so the star emitters sit 350 to
            // 400 units out, beyond the flowers' fixed 250.
            radius = (int)(rad.Value * 50) + 350;
            
            // Using 1 - orbit makes the star emitters orbit opposite to the flowers, starting a
            // quarter turn ahead; the second one is half a turn further round.
            t = ((1 - orbit.Value) * 2 * Math.PI) + (Math.PI / 2);
            x = (float)(cx + radius * Math.Cos(t));
            y = (float)(cy + radius * Math.Sin(t));

            stars.Trigger(x, y);

            t = ((1 - orbit.Value) * 2 * Math.PI) + ((3 * Math.PI) / 2);
            x = (float)(cx + radius * Math.Cos(t));
            y = (float)(cy + radius * Math.Sin(t));

            stars.Trigger(x, y);


            // Two more star bursts per update land at uniformly random points inside the screen
            // rectangle, in addition to the four orbiting emitters.
            x = (int)(BaseGame.Random.NextDouble() * Width + Rectangle.Left);
            y = (int)(BaseGame.Random.NextDouble() * Height + Rectangle.Top);
            stars.Trigger(x, y);
            x = (int)(BaseGame.Random.NextDouble() * Width + Rectangle.Left);
            y = (int)(BaseGame.Random.NextDouble() * Height + Rectangle.Top);
            stars.Trigger(x, y);

            // The particle systems advance only after all triggers for this frame have been
            // issued.
            flowers.Update(BaseGame.GameTime);
            stars.Update(BaseGame.GameTime);
        }

        public override void HandleInput()
        {
            // Clicks are ignored while the fade in or out is still moving, so the popup cannot be
            // dismissed mid-transition.
            if (!TransitionInOut.Moving && BaseGame.LeftClick)
            {
                Sounds.Fanfare.Stop(1f);
                Sounds.Star.Stop(1f);
                Sounds.Clapping.Stop(1f);
                ExitScreen();
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // Dims whatever lies underneath; at full transition value this is half-strength black.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, TransitionInOut.Value / 2));

            // During a fade, every element is drawn scaled by TransitionInOut.Value. When settled,
            // the same elements are drawn plainly, but the stars go last so they sit above the
            // text instead of under the rays.
            if (TransitioningOut || TransitioningIn)
            {
                flowers.Draw(spriteBatch, TransitionInOut.Value);
                stars.Draw(spriteBatch, TransitionInOut.Value);

                // Draws the ray once at its base angle and then 15 more times, each 0.4 radians
                // further round, for 16 rays covering 6.4 radians, slightly more than a full turn.
                int num = 15;
                float rayStep = 0.4f;

                Ray.DrawOpacity(spriteBatch, TransitionInOut.Value);
                for (int i = 0; i < num; i++)
                {
                    Ray.Rotation += rayStep;
                    Ray.DrawOpacity(spriteBatch, TransitionInOut.Value);
                }
                // Subtracts the 15 × 0.4 = 6.0 radians added by the loop, so the base angle is
                // unchanged and only Update's slow spin persists between frames.
                Ray.Rotation -= num * rayStep;
                
                Star.DrawColored(spriteBatch, CyraRen.By(Star.Color, TransitionInOut.Value));
                Name.Color = CyraRen.By(Color.Gold, TransitionInOut.Value);
                Name.Draw(spriteBatch);
                Congrats.Color = CyraRen.By(Color.Gold, TransitionInOut.Value);
                Congrats.Draw(spriteBatch);
            }
            else
            {
                // The stars are not drawn here; they are drawn last below, after the title texts.
                flowers.Draw(spriteBatch);

                int num = 15;
                float rayStep = 0.4f;

                Ray.Draw(spriteBatch);
                for (int i = 0; i < num; i++)
                {
                    Ray.Rotation += rayStep;
                    Ray.Draw(spriteBatch);
                }
                Ray.Rotation -= num * rayStep;

                Star.Draw(spriteBatch);
                
                Name.Draw(spriteBatch);
                Congrats.Draw(spriteBatch);
                stars.Draw(spriteBatch);
            }
            spriteBatch.End();
        }
    }
    /// <summary>
    /// A popup shown over a finished stage. Its title and time texts slide into place from the
    /// vertical origin, a banner background grows downward, and a flower sweep crosses the screen.
    /// The star is full colour only when the gold time was met. It can launch the gold-star popup
    /// once, and on click it either exits or, for a final stage, starts the closing splash
    /// sequence.
    /// </summary>
    class Completed : GameScreen
    {
        MapSprite background;
        public Text Name;
        public Text Time;
        public Text BestTime;
        public Text GoldTime;
        public Stage Stage;
        public bool Gold = false;
        public Text Complete;
        public Sprite Star;
        public Flowers flowers;
        bool NewStar;

        /// <summary>
        /// Drives the horizontal flower sweep from 0 to 1 once; flowers are emitted only while it
        /// is moving.
        /// </summary>
        FloatManager flowerSweep = new FloatManager(0);

        ContentManager Content;

        /// <summary>
        /// The popup keeps running while covered, which lets it sit underneath the gold-star popup
        /// it may open.
        /// </summary>
        public Completed(Stage stage, bool newstar)
        {
            NewStar = newstar;
            flowers = new Flowers(BaseGame.Graphics, AnimationManager);
            Popup = true;
            ActiveWhenCovered = true;
            AlwaysUpdating = true;
            TransitionInTime = 1f;
            TransitionOutTime = 1;

            Stage = stage;
            // Gold is decided once, here, from the stage clock at the moment of construction. For
            // example, with TimeGold 60, a clock of 60.5 is below 61 and counts as gold, while 61
            // or more does not.
            if (stage.AnimationManager.Current < stage.Entry.TimeGold + 1)
                Gold = true;


            Name = new Text(BaseGame.Font4, AnimationManager, Script.Stage + " " + stage.Entry.Level, ImageOrigin.TopRight);
            Name.Position = new Vector2(Rectangle.Right, 0);
            Name.Color = new Color(85, 204, 235);
            // Every text starts at the right edge on y = 0 and slides vertically over 1.2 seconds
            // to a slot derived from Layouts.Current.Completed; Update only pins their X to the
            // right edge.
            Name.MoveTo(new Vector2(Rectangle.Right, -Layouts.Current.Completed/2), 1.2f);

            GoldTime = new Text(BaseGame.Font3, AnimationManager, "Gold Time: " + Times.FormatTime(stage.Entry.TimeGold), ImageOrigin.Right);
            GoldTime.Position = new Vector2(Rectangle.Right, 0);
            GoldTime.Color = CyraRen.ToColor("EDCE66");
            GoldTime.Scale = 0.9f;
            GoldTime.MoveTo(new Vector2(Rectangle.Right, Layouts.Current.Completed/2), 1.2f);

            Time = new Text(BaseGame.Font3, AnimationManager, "Time: " + Times.FormatTime(stage.AnimationManager.Current), ImageOrigin.Right);
            Time.Position = new Vector2(Rectangle.Right, 0);
            Time.Color = new Color(200, 160, 255);
            Time.Scale = 0.9f;
            Time.MoveTo(new Vector2(Rectangle.Right, Layouts.Current.Completed / 2 - 100), 1.2f);

            BestTime = new Text(BaseGame.Font3, AnimationManager, "Best Time: " + Times.FormatTime(stage.Entry.Time), ImageOrigin.Right);
            BestTime.Position = new Vector2(Rectangle.Right, 0);
            BestTime.Scale = 0.9f;
            BestTime.MoveTo(new Vector2(Rectangle.Right, Layouts.Current.Completed / 2 - 50), 1.2f);
            
            Complete = new Text(BaseGame.Font6, Script.Complete);
            Complete.Color = CyraRen.ToColor("4CAF5F");
            Complete.Rotation = -0.45f;

            Star = new Sprite(Textures.Stage.CompletedStar);

            AddItem(new PositionRule(Star, -5.0f / 16.0f, -75.0f / 512.0f, ImageOrigin.TopLeft));
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // The banner starts 200 tall and Update grows it by 5 per frame until it reaches
                // Completed + 200.
                background = new MapSprite(Textures.Stage.Completed, 0, 0, Rectangle.Rectangle.Width, 200, AnimationManager);
                background.Setup3Vertical(100, 100);
                background.Update();

                Content = new ContentManager(ScreenManager.Game.Services, "Content");

                flowers.LoadContent(Content);

                AnimationManager.AddAnimation(flowerSweep);
                // The sweep duration scales with screen width, so its speed stays constant. For
                // example, a width of 1280 sweeps in 1.28 seconds.
                flowerSweep.MoveTo(1, 1f * Width / 1000f);
            }
        }

        public override void Layout()
        {
            Complete.UpdateOrigin();
            Name.UpdateOrigin();
            Time.UpdateOrigin();
            GoldTime.UpdateOrigin();
            BestTime.UpdateOrigin();
        }

        public override void Unload()
        {
            Content.Unload();
        }

        public override void Update()
        {
            if (background.Height < Layouts.Current.Completed + 200)
                background.Height += 5;

            // Opens the gold-star popup once, after this screen has finished fading in; clearing
            // the flag prevents a second popup on the next update.
            if (NewStar && !TransitioningIn)
            {
                ScreenManager.AddScreen(new GoldStar(), PlayerIndex.One);
                NewStar = false;
            }

            background.Width = Width;
            background.Update();

            if (flowerSweep.Moving)
            {
                // Emits flowers at the sweep's current x, once above and once below the centre
                // line at ±150.
                flowers.Trigger(flowerSweep.Value * Width + Rectangle.Left, -150);
                flowers.Trigger(flowerSweep.Value * Width + Rectangle.Left, 150);
            }
            flowers.Update(BaseGame.GameTime);



            // Re-anchors each text to the current right edge while keeping the Y that its slide
            // animation is producing, so a resize keeps them right-aligned.
            Name.Position = new Vector2(Rectangle.Right, Name.Position.Y);
            Time.Position = new Vector2(Rectangle.Right, Time.Position.Y);
            BestTime.Position = new Vector2(Rectangle.Right, BestTime.Position.Y);
            GoldTime.Position = new Vector2(Rectangle.Right, GoldTime.Position.Y);
        }

        public override void HandleInput()
        {
            // The click is accepted once the fade-in has finished; the sound changes below happen
            // in both the final and the non-final case.
            if (BaseGame.LeftClick && !TransitioningIn)
            {
                if (Stage.Entry.Final)
                {
                    // Picks the full-size story and credits images when 2048-pixel textures are
                    // supported and the "Low/" set otherwise; each image waits for a click.
                    if (BaseGame.Supports2048Textures)
                        GoTo(new SplashScreen(new TextureEntry("Story/s9"), new TextureEntry("Story/s99"),
                                                     new TextureEntry("Story/credits"), new TextureEntry("Story/credits2"), true), true, 1);
                    else
                        GoTo(new SplashScreen(new TextureEntry("Low/Story/s9"), new TextureEntry("Low/Story/s99"),
                                                     new TextureEntry("Low/Story/credits"), new TextureEntry("Low/Story/credits2"), true), true, 1);
                }
                else
                    ExitScreen(1);

                // Fades out the in-stage sounds over 1 second and starts the menu music for
                // whichever screen comes next.
                Sounds.Music.Stop(1);
                Sounds.Wind.Stop(1);
                Sounds.Bird.Stop(1);
                Sounds.Rain.Stop(1);
                Sounds.MenuMusic.Play(1);
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, BaseGame.Camera.GetTransform());

            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, TransitionInOut.Value / 2));

            if (TransitioningOut || TransitioningIn)
            {
                flowers.Draw(spriteBatch);
                background.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Name.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Time.DrawOpacity(spriteBatch, TransitionInOut.Value);
                BestTime.DrawOpacity(spriteBatch, TransitionInOut.Value);
                GoldTime.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Complete.DrawOpacity(spriteBatch, TransitionInOut.Value);

                // A non-gold result shows the star as a faint white at alpha 0.3 instead of its
                // own colour.
                if (Gold)
                    Star.DrawColored(spriteBatch, CyraRen.By(Star.Color, TransitionInOut.Value));
                else
                    Star.DrawColored(spriteBatch, CyraRen.By(new Color(1f, 1f, 1f, 0.3f), TransitionInOut.Value));
            }
            else
            {
                flowers.Draw(spriteBatch);
                background.Draw(spriteBatch);
                Name.Draw(spriteBatch);
                Time.Draw(spriteBatch);
                BestTime.Draw(spriteBatch);
                GoldTime.Draw(spriteBatch);
                Complete.Draw(spriteBatch);

                if (Gold)
                    Star.Draw(spriteBatch);
                else
                    Star.DrawColored(spriteBatch, new Color(1f, 1f, 1f, 0.3f));
            }

            // Only on the way out is a black veil added that thickens as TransitionInOut.Value
            // falls, fading the popup to black.
            if (TransitioningOut)
                spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));


            spriteBatch.End();
        }
    }
    /// <summary>
    /// Pairs a product definition with a sprite built from its texture and forwards Update and Draw
    /// to that sprite.
    /// </summary>
    public class Product : FullComponent
    {
        public AnimationManager AnimationManager;
        public ProductEntry Entry;

        public Sprite Sprite;

        public float Time;

        public Product(AnimationManager anim, ProductEntry entry)
        {
            AnimationManager = anim;
            Entry = entry;
            // The sprite shares the caller's AnimationManager and is centred on its position
            // through ImageOrigin.Middle.
            Sprite = new Sprite(entry.Texture, anim, ImageOrigin.Middle);
        }
        /// <summary>
        /// Same setup as the first constructor, plus a starting position and tint applied to the
        /// sprite.
        /// </summary>
        public Product(AnimationManager anim, ProductEntry entry, Vector2 position, Color color)
        {
            AnimationManager = anim;
            Entry = entry;
            Sprite = new Sprite(entry.Texture, anim, ImageOrigin.Middle);
            Sprite.Position = position;
            Sprite.Color = color;
        }

        public void Change()
        {
        }

        public void Update()
        {
            Sprite.Update();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Sprite.Draw(spriteBatch);
        }
    }
}
