/*
 * Shows a modal yes/no prompt over the current screen and runs the supplied Action only when yes
 * is clicked. The constructor stores the action and starts the message fade. Activate then builds
 * the panel and both buttons, so Update, HandleInput and Draw depend on Activate having run first.
 * Either button closes the screen. While the screen transitions, every element is drawn with
 * opacity tied to TransitionInOut.Value over a black dimming layer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;
using Action = SymeMex.Action;

namespace DalbeNix
{
    public class ConfirmScreen : GameScreen
    {
        public Text Message;
        private MapSprite background;
        private SpriteButton yesbutton;
        private SpriteButton nobutton;
        private Profile Profile;
        /// <summary>
        /// HandleInput runs this on a yes click; the no button closes the screen without calling
        /// it.
        /// </summary>
        private Action Action;

        public ConfirmScreen(string message, Action action)
        {
            Popup = true;

            TransitionInTime = .5f;
            TransitionOutTime = .3f;

            Action = action;

            Message = new Text(BaseGame.Font, AnimationManager, message, ImageOrigin.Center);
            Message.Position = new Vector2(0, -20);
            // The message fades from transparent to a light blue over a duration of 1, separately
            // from the screen's own transition.
            Message.ColorFromTo(Color.TransparentWhite, new Color(85, 204, 235, 255), 1);
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                background = new MapSprite(Textures.Stage.UI, 0, 0, 400, 240, AnimationManager);
                background.Setup3x3(40, 40);

                // The panel grows to fit the message with 40 units on each side but never narrows
                // below 400. A 250-wide message gives 330, which is raised to 400, while a
                // 500-wide one gives 580.
                int width = Message.Width + 80;

                if (width < 400)
                {
                    width = 400;
                }

                background.Width = width;
                // This is called right after the width change, so the panel reflects the new width
                // before the screen's first Update.
                background.Update();

                background.ColorFromTo(Color.TransparentWhite, Color.White, .5f);

                yesbutton = new SpriteButton(Textures.MainMenu.YesButton1, Textures.MainMenu.YesButton1, AnimationManager, Script.Yes);
                yesbutton.Position = new Vector2(-80, 50);
                yesbutton.Padding = new Margin(38, 13, 38, 13);

                nobutton = new SpriteButton(Textures.MainMenu.NoButton1, Textures.MainMenu.NoButton1, AnimationManager, Script.No);
                nobutton.Position = new Vector2(80, 50);
                nobutton.Padding = new Margin(38, 13, 38, 13);
            }
        }

        public override void Unload()
        {
        }

        public override void Update()
        {
            background.Update();
            yesbutton.Update();
            nobutton.Update();
            Message.Update();
        }

        public override void HandleInput()
        {
            yesbutton.HandleInput();
            nobutton.HandleInput();

            if (yesbutton.Click)
            {
                // The action runs before ExitScreen, and the return keeps the no check from acting
                // in the same frame.
                Action.Execute();
                ExitScreen();
                return;
            }

            if (nobutton.Click)
            {
                ExitScreen();
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, BaseGame.Camera.GetTransform());
            // This dims everything behind the popup with black whose strength is half of
            // TransitionInOut.Value.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, TransitionInOut.Value / 2));

            if (TransitioningOut || TransitioningIn)
            {
                background.Color = CyraRen.By(Color.White, TransitionInOut.Value);
                background.Draw(spriteBatch);
                yesbutton.DrawOpacity(spriteBatch, TransitionInOut.Value);
                nobutton.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Message.DrawColored(spriteBatch, CyraRen.By(Message.Color, TransitionInOut.Value));
            }
            else
            {
                background.Draw(spriteBatch);
                yesbutton.Draw(spriteBatch);
                nobutton.Draw(spriteBatch);
                Message.Draw(spriteBatch);
            }
           
            spriteBatch.End();
        }
    }
}
