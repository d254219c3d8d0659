/*
 * Runs the pause popup over a stage, with Continue, Restart and Exit buttons, three volume sliders
 * saved to Options, and High quality and Full screen check boxes. The constructor and Activate
 * build the controls; each frame Update advances them, HandleInput reads them, and Draw ties their
 * opacity to the screen transition while it runs. Restart and Exit only open a ConfirmScreen
 * holding an action made from this screen and the stage. The restart or exit itself happens in
 * HandleInput once the public restart or exit flag is true, and restarted and exited make each run
 * a single time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// Pause menu from the stage
    /// </summary>
    public class Pause : GameScreen, Tooltiped
    {
    
        Sprite background;
       SymeMex.TextButton ButtonContinue;        

       SymeMex.TextButton ButtonRestart;
       SymeMex.TextButton ButtonExit;
       public Stage Stage;


       /// <summary>
       /// The three sliders sit 60 units apart vertically and each is given its matching Options
       /// entry; HandleInput writes a slider's Completion back to that entry when it changes.
       /// </summary>
       Slider Music = new Slider(0,-5,300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Music, Color.Red,Options.Music);
       Slider Nature = new Slider(0, 55, 300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Nature, Color.Green,Options.Nature);
       Slider Effects = new Slider(0, 115, 300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Effects, Color.Yellow,Options.Effects);


       


       /// <summary>
       /// restart and exit stay true after their action has run, because Draw still reads them for
       /// the closing fade; restarted and exited are what keep HandleInput from acting twice.
       /// </summary>
       public bool exit, exited, restart, restarted;


       public CheckButton FullScreen;
       CheckButton HighQuality;
       Text Hq, Full;

       /// <summary>
       /// Copied from the stage when the pause is built and never refreshed while paused; it picks
       /// whether the Nature slider drives the rain or the bird sound.
       /// </summary>
       bool Raining;
       public Tooltip Tooltip;
       public Pause(Stage stage)
        {
            Popup = true;
            Stage = stage;
            TransitionInTime = 1.0f;
            TransitionOutTime = 1.0f;
            Hq = new Text(BaseGame.Font, "HD", ImageOrigin.Center);
            Hq.Position = new Vector2(-100, 180);

            Full = new Text(BaseGame.Font, "FullScreen", ImageOrigin.Center);
            Full.Position = new Vector2(10, 180);
            
            // High quality can be toggled only when the device supports 2048 textures and has
            // enough RAM. Otherwise the box is created unchecked and inactive with a grayed HD
            // label, and hovering it shows a tooltip instead.
            if (BaseGame.Supports2048Textures && BaseGame.HasEnoughRam)
            {
                HighQuality = new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1.0f, Options.HighQuality);
                
            }
            else
            {
               HighQuality=new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1.0f, false);      
               HighQuality.Active = false;
               Hq.Color = Color.Gray;

            }
            HighQuality.SetPosition(new Vector2(-130, 180));
            HighQuality.Padding = new Margin(12);
            
            

            FullScreen = new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1.0f, Options.FullScreenActive);
            FullScreen.SetPosition(new Vector2(-20, 180));
            FullScreen.Padding = new Margin(12);

            // DrawTooltip on this screen draws the tooltip's text.
            Tooltip = new Tooltip(Textures.Stage.UI, 40, 40, AnimationManager);
            Raining = stage.Rain.Raining;
        }

        public override void Activate(bool instancePreserved)
        {
            // Controls are built only on a fresh activation, not when the instance is preserved.
            // Update, HandleInput and Draw use these buttons and the background without null
            // checks, so Activate must run before them.
            if (!instancePreserved)
            {
                background = new Sprite(Textures.Pause.Back, AnimationManager);
                background.Position = new Vector2(0, 0);
                // Each button starts at its own blue, which is also its ColorFrom, and shares the
                // same warm ColorTo; the blues darken from Continue to Exit, and the buttons sit
                // 50 units apart at -125, -75 and -25.
                ButtonContinue = new SymeMex.TextButton(BaseGame.Font4, AnimationManager, 1.1f, Script.Continue);
                ButtonContinue.Padding = new SymeMex.Margin(8, 10, 8, 17);
                ButtonContinue.SetPosition(new Vector2(0, -125));
                ButtonContinue.Coloring = true;
                ButtonContinue.SetColor(new Color(161, 199, 222));
                ButtonContinue.ColorFrom = new Color(161, 199, 222);
                ButtonContinue.ColorTo = new Color(212, 167, 140);

                ButtonRestart = new SymeMex.TextButton(BaseGame.Font4, AnimationManager, 1.1f, Script.Restart);
                ButtonRestart.Padding = new SymeMex.Margin(8, 10, 8, 17);
                ButtonRestart.SetPosition(new Vector2(0, -75));
                ButtonRestart.Coloring = true;
                ButtonRestart.SetColor(new Color(108, 164, 198));
                ButtonRestart.ColorFrom = new Color(108, 164, 198);
                ButtonRestart.ColorTo = new Color(212, 167, 140);

                ButtonExit = new SymeMex.TextButton(BaseGame.Font4, AnimationManager, 1.1f, Script.ExitOptions);
                ButtonExit.Padding = new SymeMex.Margin(8, 10, 8, 17);
                ButtonExit.SetPosition(new Vector2(0, -25));
                ButtonExit.Coloring = true;
                ButtonExit.SetColor(new Color(77, 126, 155));
                ButtonExit.ColorFrom = new Color(77, 126, 155);
                ButtonExit.ColorTo = new Color(212, 167, 140);
                
               
                // The button text uses TextPositionRule, and the check boxes and their labels use
                // the H variants, each with fractional coordinates and a TopLeft origin.
                base.AddItem(new TextPositionRule(ButtonContinue.Content,0.0f,-0.1708984375f,ImageOrigin.TopLeft));
                base.AddItem(new TextPositionRule(ButtonRestart.Content,0.0f,-0.1220703125f,ImageOrigin.TopLeft));
                base.AddItem(new TextPositionRule(ButtonExit.Content,0.0f,-0.0732421875f,ImageOrigin.TopLeft));
                base.AddItem(new PositionRuleH(HighQuality,-0.1269531250f,0.1757812500f,ImageOrigin.TopLeft));
                base.AddItem(new TextPositionRuleH(Hq,-0.09765625f,0.17578125f,ImageOrigin.TopLeft));

                base.AddItem(new PositionRuleH(FullScreen,-0.01953125f,0.17578125f,ImageOrigin.TopLeft));
                base.AddItem(new TextPositionRuleH(Full, 0.009765625f, 0.17578125f, ImageOrigin.TopLeft));
               

                
            }
        }

      
       

        public override void Layout()
        {
           
        }

        /// <summary>
        /// Unload
        /// </summary>
        public override void Unload()
        {
            
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            ButtonContinue.Update();
            ButtonRestart.Update();
            ButtonExit.Update();
            FullScreen.Update();
            HighQuality.Update();
            Music.Update();
            Nature.Update();
            Effects.Update();
            Tooltip.Update();
            
        }

       
        /// <summary>
        /// HandleInput
        /// </summary>
        public override void HandleInput()
        {
            ButtonContinue.HandleInput();
            ButtonRestart.HandleInput();
            ButtonExit.HandleInput();

            // At most one button acts per frame, checked in the order Continue, Restart, Exit.
            if (ButtonContinue.Click)
            {
                ExitScreen();
            }
            else if (ButtonRestart.Click)
            {
                ScreenManager.AddScreen(new ConfirmScreen(Script.RestartNotice, new RestartStageAction(this, Stage)), PlayerIndex.One);
            }
            else if (ButtonExit.Click)
            {
                ScreenManager.AddScreen(new ConfirmScreen(Script.ExitNotice, new ExitStageAction(this, Stage)), PlayerIndex.One);
            }

            Music.HandleInput();
            Nature.HandleInput();
            Effects.HandleInput();

            // An option is saved only on the frame its slider changes, and each change calls
            // Options.Save on its own.
            if (Music.Changed)
            {
                Options.Music.Value = (Music.Completion);
                Options.Save();
            }
            if (Nature.Changed)
            {
                Options.Nature.Value = (Nature.Completion);
                Options.Save();


            }
            if (Effects.Changed)
            {
                Options.Effects.Value =Effects.Completion;
                Options.Save();


            }

            // Nature volume is applied every frame, whether or not the slider moved: wind always,
            // then rain if it was raining when the pause opened, otherwise birds.
            Sounds.Wind.Volume = Nature.Completion;
            if (Raining)
            {
                Sounds.Rain.Volume = Nature.Completion;
            }
            else
            {
                Sounds.Bird.Volume = Nature.Completion;
            }
            
            
            FullScreen.HandleInput();
            // Each toggle sets the option and then calls Update on the goals, animal, factory and
            // plant menus.
            if (BaseGame.Supports2048Textures && BaseGame.HasEnoughRam)
            {
                HighQuality.HandleInput();
                if (HighQuality.OnCheck)
                {
                    Options.SetHighQuality(true);
                    Stage.GoalsMenu.Update();
                    Stage.AnimalMenu.Update();
                    Stage.FactoryMenu.Update();
                    Stage.PlantMenu.Update();
                }
                else
                    if (HighQuality.OnUnCheck)
                    {
                        Options.SetHighQuality(false);
                        Stage.GoalsMenu.Update();
                        Stage.AnimalMenu.Update();
                        Stage.FactoryMenu.Update();
                        Stage.PlantMenu.Update();
                    }
            }
            else if (HighQuality.BoxSprite.SimpleCheckHit(BaseGame.MousePosition) && !Tooltip.Active)
            {
                // The tooltip opens only when it is not already active. Its rectangle comes from
                // the notice's measured width, e.g. w = 200 gives x = -120 and width 280.
                int w = (int)BaseGame.Font.SpriteFont.MeasureString(Script.TexturesNotice).X;
                Tooltip.ShowTooltip(this, HighQuality.BoxSprite.GetRectangle(), new Rectangle(-w/2-20, 300, w + 80, 200));
            }
            // Leaving full screen also calls WindowTutorial.Check with this screen; entering it
            // only sets the option.
            if (FullScreen.OnCheck)
            {
                Options.SetFullScreen(true);
            }
            else if (FullScreen.OnUnCheck)
            {
                Options.SetFullScreen(false);
                WindowTutorial.Check(this);
            }

            // Escape closes the pause only on the frame it goes down, since it must also be up in
            // the previous keyboard state, so holding it does not repeat.
            if (BaseGame.KeyboardState.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Escape) && BaseGame.PreviousKeyboard.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Escape))
                ExitScreen();
            // A restart builds a new Stage from the current stage's Entry and goes to it with a
            // Begin screen.
            if (restart && !restarted)
            {
                
                Stage newStage = new Stage(Stage.Entry);
                GoTo(newStage, new Begin(newStage), true, 1);
                restarted=true;
                

            }
            else if (exit && !exited)
            {
                    ExitScreen(1);
                    exited = true;

            }
            Tooltip.HandleInput();
          
        }

        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw()
        {
            // The first draw dims the whole screen with black at half the transition value, e.g.
            // 0.5 when the value is 1.
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By( Color.Black, TransitionInOut.Value/2));
            // While a transition runs, every element gets the transition value as its opacity and
            // the background colour is scaled the same way.
            if (TransitioningOut || TransitioningIn)
            {
                background.Color = CyraRen.By(Color.White, TransitionInOut.Value);
                background.Draw(spriteBatch);
                ButtonContinue.DrawOpacity(spriteBatch, TransitionInOut.Value);
                ButtonRestart.DrawOpacity(spriteBatch, TransitionInOut.Value);
                ButtonExit.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Music.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Nature.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Effects.DrawOpacity(spriteBatch, TransitionInOut.Value);
                FullScreen.DrawOpacity(spriteBatch, TransitionInOut.Value);
                HighQuality.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Hq.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Full.DrawOpacity(spriteBatch, TransitionInOut.Value);
            }
            else
            {
                
                background.Draw(spriteBatch);
                ButtonContinue.Draw(spriteBatch);
                ButtonRestart.Draw(spriteBatch);
                ButtonExit.Draw(spriteBatch);
                Music.Draw(spriteBatch);
                Nature.Draw(spriteBatch);
                Effects.Draw(spriteBatch);
                FullScreen.Draw(spriteBatch);
                HighQuality.Draw(spriteBatch);
                Hq.Draw(spriteBatch);
                Full.Draw(spriteBatch);
            }

            Tooltip.Draw(spriteBatch);
            // Once restart or exit is set, the outgoing transition adds black at 1 minus the
            // transition value, so the screen darkens as it fades; a value of 0.25 gives 0.75
            // black.
            if (restart || exit)
            {
                if (TransitioningOut)
                {
                    spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));
                }

            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the textures notice in light coral at the centre of the rectangle passed in, and
        /// takes no account of opacity.
        /// </summary>
        void Tooltiped.DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            Text.Draw(spritebatch, BaseGame.Font, Script.TexturesNotice, new Vector2(rect.Center.X, rect.Center.Y), Color.LightCoral);
        }
    }
}
