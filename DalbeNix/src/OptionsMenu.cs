/*
 * Provides a popup options screen with three volume sliders, an HD checkbox, a fullscreen checkbox
 * and an OK button. Every change is written to Options and saved as it happens. Activate places
 * the checkboxes, labels and button through position rules, and the sliders keep the fixed
 * coordinates they were built with. If the platform can't handle large textures, HD is shown
 * greyed out and, when hovered, shows a notice through the tooltip, which calls back into
 * DrawTooltip. While the screen transitions, every control is drawn with the transition value as
 * its opacity.
 */
using SymeMex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace DalbeNix
{
    public class OptionsMenu : GameScreen, Tooltiped
    {
        Sprite background;
        public bool exit;

        public CheckButton FullScreen;
        CheckButton HighQuality;
        /// <summary>
        /// The sliders start from the saved Options values and sit 60 px apart vertically, at -5,
        /// 55 and 115.
        /// </summary>
        Slider Music = new Slider(0, -5, 300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Music, Color.Red, Options.Music),
            Nature = new Slider(0, 55, 300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Nature, Color.Green, Options.Nature),
            Effects = new Slider(0, 115, 300, 50, Textures.Pause.BarBack, Textures.Pause.Bar, 20, Script.Effects, Color.Yellow, Options.Effects);
        Text Hq, Full;
        TextButton okbutton;
        public Tooltip Tooltip;

        public OptionsMenu()
        {
            this.Popup = true;
            this.TransitionInTime = 1;
            this.TransitionOutTime = 1;
            Hq = new Text(BaseGame.Font, "HD", ImageOrigin.Left);
            Hq.Position = new Vector2(-100, 180);
            Full = new Text(BaseGame.Font, "FullScreen", ImageOrigin.Left);
            Full.Position = new Vector2(10, 180);
            // HD is offered only when 2048 textures are supported and there is enough RAM.
            // Otherwise the box is built unchecked, made inactive, and its label is drawn grey.
            if (BaseGame.Supports2048Textures && BaseGame.HasEnoughRam)
                HighQuality = new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1f, Options.HighQuality);
            else
            {
                HighQuality = new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1f, false);
                HighQuality.Active = false;
                Hq.Color = Color.Gray;
            }
            HighQuality.SetPosition(new Vector2(-130, 180));
            HighQuality.Padding = new Margin(12);
            FullScreen = new CheckButton(Textures.Pause.BarBack, Textures.Pause.Tick, AnimationManager, 1f, Options.FullScreenActive);
            FullScreen.SetPosition(new Vector2(-20, 180));
            FullScreen.Padding = new Margin(12);
            Tooltip = new Tooltip(Textures.Stage.UI, 40, 40, AnimationManager);
            okbutton = new TextButton(BaseGame.Font, AnimationManager, 1.1f, Script.OK);
        }

        public override void Activate(bool instancePreserved)
        {
            // Layout rules are added only on a fresh activation, so a preserved instance does not
            // add them a second time. The offsets are fractions over 512, so -65f/512 is about
            // -0.127.
            if (!instancePreserved)
            {
                background = new Sprite(Textures.MainMenu.Options, AnimationManager);
                if (Layouts.Current == Layouts.High) background.Position = new Vector2(0, 100);
                else if (Layouts.Current == Layouts.Low) background.Position = new Vector2(0, 75);
                AddItem(new PositionRuleH(HighQuality, -65f / 512, 90f / 512));
                AddItem(new TextPositionRuleH(Hq, -50f / 512, 90f / 512));
                AddItem(new PositionRuleH(FullScreen, -10f / 512, 90f / 512));
                AddItem(new TextPositionRuleH(Full, 5f / 512, 90f / 512));
                AddItem(new TextPositionRule(this.okbutton, 0f, 115f / 512));
            }
        }

        public override void Layout()
        {
        }

        public override void Unload()
        {
        }

        public override void Update()
        {
            this.FullScreen.Update();
            HighQuality.Update();
            this.Music.Update();
            this.Nature.Update();
            this.Effects.Update();
            Tooltip.Update();
        }

        /// <summary>
        /// Each slider saves separately, so moving several sliders in one frame saves once for
        /// each.
        /// </summary>
        public override void HandleInput()
        {
            Music.HandleInput();
            Nature.HandleInput();
            Effects.HandleInput();
            if (Music.Changed)
            {
                Options.Music.Value = Music.Completion;
                Options.Save();
            }
            if (Nature.Changed)
            {
                Options.Nature.Value = Nature.Completion;
                Options.Save();
            }
            if (Effects.Changed)
            {
                Options.Effects.Value = Effects.Completion;
                Options.Save();
            }
            FullScreen.HandleInput();
            // The HD box takes input only when it is supported. Otherwise hovering it opens the
            // notice, and the !Tooltip.Active check keeps the tooltip from being reopened on every
            // frame.
            if (BaseGame.Supports2048Textures && BaseGame.HasEnoughRam)
            {
                HighQuality.HandleInput();
                if (HighQuality.OnCheck) Options.SetHighQuality(true);
                else if (HighQuality.OnUnCheck) Options.SetHighQuality(false);
            }
            else
                if (HighQuality.BoxSprite.SimpleCheckHit(BaseGame.MousePosition) && !Tooltip.Active)
                {
                    int w = (int)BaseGame.Font.SpriteFont.MeasureString(Script.TexturesNotice).X;
                    // The box is sized from the measured notice text. With w = 400 it starts at x
                    // -220 and is 480 wide, which leaves room around the text centred by
                    // DrawTooltip.
                    Tooltip.ShowTooltip(this, HighQuality.BoxSprite.GetRectangle(), new Rectangle(-w / 2 - 20, 300, w + 80, 200), false, 0);
                }
            if (FullScreen.OnCheck)
                Options.SetFullScreen(true);
            else if (FullScreen.OnUnCheck)
            {
                // After switching to windowed mode, WindowTutorial.Check receives this screen.
                Options.SetFullScreen(false); WindowTutorial.Check(this);
            }

            okbutton.HandleInput();
            if (okbutton.Click) this.ExitScreen();
            // The key is compared with the previous frame, so a held Escape triggers the exit only
            // once.
            if (BaseGame.KeyboardState.IsKeyDown(Keys.Escape) && BaseGame.PreviousKeyboard.IsKeyUp(Keys.Escape))
                this.ExitScreen();
            Tooltip.HandleInput();
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());
            // A black backdrop is drawn under the popup using half the transition value.
            spriteBatch.Draw(BaseGame.Blank, this.Rectangle.Rectangle, SymeMex.CyraRen.By(Color.Black, TransitionInOut.Value / 2));
            // While transitioning, each element is drawn with the transition value as its opacity,
            // so the whole popup fades together.
            if (TransitioningOut || TransitioningIn)
            {
                background.Color = SymeMex.CyraRen.By(Color.White, TransitionInOut.Value);
                background.Draw(spriteBatch);
                Music.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Nature.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Effects.DrawOpacity(spriteBatch, TransitionInOut.Value);
                FullScreen.DrawOpacity(spriteBatch, TransitionInOut.Value);
                HighQuality.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Hq.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Full.DrawOpacity(spriteBatch, TransitionInOut.Value);
                okbutton.DrawOpacity(spriteBatch, TransitionInOut.Value);
            }
            else
            {
                background.Draw(spriteBatch);
                Music.Draw(spriteBatch);
                Nature.Draw(spriteBatch);
                Effects.Draw(spriteBatch);
                FullScreen.Draw(spriteBatch);
                HighQuality.Draw(spriteBatch);
                Hq.Draw(spriteBatch);
                Full.Draw(spriteBatch);
                okbutton.Draw(spriteBatch);
            }
            Tooltip.Draw(spriteBatch);
            // When exit is set and the screen is leaving, a black overlay using 1 minus the
            // transition value is drawn over everything.
            if (exit && TransitioningOut) spriteBatch.Draw(BaseGame.Blank, this.Rectangle.Rectangle, SymeMex.CyraRen.By(Color.Black, 1 - TransitionInOut.Value));
            spriteBatch.End();
        }

        /// <summary>
        /// Tooltip calls this to draw the textures notice centred in the rectangle it passes in.
        /// </summary>
        void Tooltiped.DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            Text.Draw(spritebatch, BaseGame.Font, Script.TexturesNotice, new Vector2(rect.Center.X, rect.Center.Y), Color.LightCoral);
        }
    }
}
