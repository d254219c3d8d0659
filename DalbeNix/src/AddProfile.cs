/*
 * Shows a popup that asks the player to create a new profile, with an editable name that starts as
 * the first free numbered default. On first activation it builds a nine-slice panel, Yes and No
 * buttons and a one-line text field, all sized for the current layout. Each frame HandleInput
 * passes clicks to the buttons and mouse drags or clicks to the field's selection and caret, then
 * passes typed keys to the field. Confirming with an unused name adds a farm profile, makes it
 * current and closes the popup. Draw dims the screen and fades every widget by the transition
 * value.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public class AddProfile : GameScreen
    {
        public Text Message;
        private MapSprite background;
        private SpriteButton yesbutton, nobutton;
        TextLine Line;
        /// <summary>
        /// Set once in the constructor: when true, a successful create calls ExitMultipleScreen(1)
        /// instead of ExitScreen.
        /// </summary>
        bool ExitMore;

        public AddProfile(bool exitmore)
        {
            Popup = true;
            TransitionInTime = .5f;
            TransitionOutTime = .5f;
            Message = new Text(BaseGame.Font, AnimationManager, Script.CreateNewProfile, ImageOrigin.Top);
            Message.Position = new Vector2(0, -100);

            // The prompt fades from transparent to light blue over one second, driven by this
            // screen's AnimationManager.
            Message.ColorFromTo(Color.TransparentWhite, new Color(85,204,235), 1f);
            ExitMore = exitmore;
        }

        public override void Activate(bool instancePreserved)
        {
            // Widgets are built only when the instance was not preserved, so a reactivated screen
            // keeps its panel and the name typed so far.
            if(!instancePreserved)
            {
                if (Layouts.Current == Layouts.High)
                {
                    background = new MapSprite(Textures.Stage.UI, 0, 0, 515, 415, AnimationManager);
                    background.Setup3x3(40, 40);

                    background.Update();

                    background.ColorFromTo(Color.TransparentWhite, Color.White, .5f);

                    yesbutton = new SpriteButton(Textures.MainMenu.YesButton1, Textures.MainMenu.YesButton1, AnimationManager, Script.Create);
                    yesbutton.Position = new Vector2(-100, 100);
                    yesbutton.Padding = new Margin(38, 13, 38, 13);

                    nobutton = new SpriteButton(Textures.MainMenu.NoButton1, Textures.MainMenu.NoButton1, AnimationManager, Script.CancelCreate);
                    nobutton.Position = new Vector2(100, 100);
                    nobutton.Padding = new Margin(38, 13, 38, 13);
                }
                else if (Layouts.Current == Layouts.Low)
                {
                    // The Low layout repeats the High steps with every size, offset and padding
                    // scaled to about three quarters: the panel goes from 515x415 to 386x311 and
                    // the buttons from ±100 to ±75.
                    background = new MapSprite(Textures.Stage.UI, 0, 0, 386, 311, AnimationManager);
                    background.Setup3x3(30, 30);

                    background.Update();

                    background.ColorFromTo(Color.TransparentWhite, Color.White, .5f);

                    yesbutton = new SpriteButton(Textures.MainMenu.YesButton1, Textures.MainMenu.YesButton1, AnimationManager, Script.Create);
                    yesbutton.Position = new Vector2(-75, 75);
                    yesbutton.Padding = new Margin(28, 10, 28, 10);

                    nobutton = new SpriteButton(Textures.MainMenu.NoButton1, Textures.MainMenu.NoButton1, AnimationManager, Script.CancelCreate);
                    nobutton.Position = new Vector2(75, 75);
                    nobutton.Padding = new Margin(28, 10, 28, 10);
                }

                // Tries the profile prefix with suffix 1, 2, 3 and so on, and keeps the first one
                // that no existing profile name matches. For example, with suffixes 1 and 2 taken,
                // the field starts with suffix 3.
                for (int i = 1; i < 999999; i++)
                {
                    string candidateName = Script.Profile + i;
                    bool nameTaken = false;

                    foreach (Profile profile in BaseGame.Profiles.Profiles)
                    {
                        // string.Equals compares ordinally and is case-sensitive, so a name that
                        // differs only in letter case counts as free.
                        if (profile.Name.Equals(candidateName))
                        {
                            nameTaken = true;
                            break;
                        }
                    }
                    if(!nameTaken)
                    {
                        if (Layouts.Current == Layouts.High)
                        {
                            Line = new TextLine(new MeasuredFont(BaseGame.Font.SpriteFont), candidateName, new Vector2(-210, 0), 20);
                        }
                        else if (Layouts.Current == Layouts.Low)
                        {
                            Line = new TextLine(new MeasuredFont(BaseGame.Font.SpriteFont), candidateName, new Vector2(-157, 0), 20);
                        }
                        break;
                    }
                }

                // The whole default is selected, so the first character typed replaces it.
                Line.SelectAll();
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

            if(yesbutton.Click)
            {
                // The name is checked again on confirm because the player may have edited it to
                // match an existing profile; on a match the click is ignored and the popup stays
                // open.
                bool nameTaken = false;
                foreach (Profile profile in BaseGame.Profiles.Profiles)
                {
                    if (profile.Name.Equals(Line.Line))
                    {
                        nameTaken = true;
                        break;
                    }
                }

                if (!nameTaken)
                {
                    FarmProfile newProfile = new FarmProfile(Line.Line);
                    BaseGame.Profiles.Add(newProfile);
                    BaseGame.Profiles.SetProfile(newProfile);
                    
                    if (ExitMore)
                        ExitMultipleScreen(1);
                    else
                        ExitScreen();

                }
            }
            else if(nobutton.Click)
            {
                // With an empty profile list the No button does nothing, so the popup stays open.
                if(BaseGame.Profiles.Profiles.Count > 0)
                    ExitScreen();
            }

            // LinePos takes the drag's X, so the distance test measures only the vertical gap
            // between the drag start and the field. Within 10 units, the text from the character
            // under the drag start to the one under the mouse is selected, and the caret goes to
            // the mouse end.
            if (BaseGame.Dragging)
            {
                Vector2 LinePos = new Vector2(BaseGame.DragPosition.X, Line.Position.Y);
                if (Vector2.Distance(BaseGame.DragPosition, LinePos) < 10f)
                {
                    Line.Select(Line.GetPosition(BaseGame.DragPosition.X), Line.GetPosition(BaseGame.MousePosition.X));
                    Line.SetCaret(Line.GetPosition(BaseGame.MousePosition.X));
                }
            }
            // A plain left click near the field clears any selection and puts the caret at the
            // clicked character. It runs after the drag branch in the same frame.
            if (BaseGame.LeftClick)
            {
                Vector2 LinePos = new Vector2(BaseGame.MousePosition.X, Line.Position.Y);
                if (Vector2.Distance(BaseGame.MousePosition, LinePos) < 10f)
                {
                    Line.Deselect();
                    Line.SetCaret(Line.GetPosition(BaseGame.MousePosition.X));
                }
            }

            // Keyboard text goes to the field every frame, wherever the mouse is.
            Line.Input(KeyboardText.ConstantInput());
        }
        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // The full-screen backdrop is black at half the transition value, so 50% opacity once
            // the popup is fully shown.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, this.TransitionInOut.Value / 2));

            // While transitioning, each widget's opacity is scaled by TransitionInOut.Value; the
            // prompt's own color is multiplied, so its one-second fade-in still applies.
            if (TransitioningOut || TransitioningIn)
            {
                background.Color = CyraRen.By(Color.White, TransitionInOut.Value);
                background.Draw(spriteBatch);
                yesbutton.DrawOpacity(spriteBatch, TransitionInOut.Value);
                nobutton.DrawOpacity(spriteBatch, TransitionInOut.Value);

                Line.DrawOpacity(spriteBatch, TransitionInOut.Value);

                Message.DrawColored(spriteBatch, CyraRen.By(Message.Color, TransitionInOut.Value));
            }
            else
            {
                background.Draw(spriteBatch);
                yesbutton.Draw(spriteBatch);
                nobutton.Draw(spriteBatch);
                Line.Draw(spriteBatch);

                Message.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
