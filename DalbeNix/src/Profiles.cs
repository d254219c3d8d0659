/*
 * Popup screen listing every stored profile in a menu, with a button that opens AddProfile.
 * Activate fills the list and sizes it. Update rebuilds the rows whenever their count no longer
 * matches BaseGame.Profiles, and keeps the add button just under the list. A left click that no
 * row captured closes the screen once a current profile exists. While no profiles exist, Update
 * opens an AddProfile screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SymeMex;

namespace DalbeNix
{
    public class Profiles : GameScreen
    {
        private Menu<ProfileButton> profiles;
        private SpriteButton button;

        public Profiles()
        {
            Popup = true;

            TransitionInTime = 1f;
            TransitionOutTime = .5f;

            profiles = new Menu<ProfileButton>(AnimationManager, 0, 0, 300, 100, 7, Textures.Stage.UI, 40, 40, true, ListDirection.Vertical);
            profiles.SetLimits(new MarginF(40, 40, 40, 140), new Margin(20));
        }

        public override void Layout()
        {
            profiles.Layout(Layouts.Current.Profiles);
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                button = new SpriteButton(Textures.MainMenu.AddProfileButton1, Textures.MainMenu.AddProfileButton2, AnimationManager, Script.NewProfile);
                button.Padding = new Margin(76, 25, 76, 25);

                foreach (FarmProfile item in BaseGame.Profiles.Profiles)
                {
                    profiles.list.AddItem(new ProfileButton(item, AnimationManager, this));
                }

                // The number of visible rows follows the profile count but stays between 1 and 6.
                // With 0 profiles the limit is 1, with 4 it is 4, and with 7 or more it is 6.
                if (BaseGame.Profiles.Profiles.Count < 7)
                {
                    if (BaseGame.Profiles.Profiles.Count == 0)
                    {
                        profiles.list.Limit = 1;
                    }
                    else
                    {
                        profiles.list.Limit = BaseGame.Profiles.Profiles.Count;
                    }

                    profiles.list.UpdateRectangles();
                }
                else
                {
                    profiles.list.Limit = 6;
                    profiles.list.UpdateRectangles();
                }

                // This position is provisional, based on half the list height; the Update call
                // below moves the button relative to the list's bottom edge.
                button.Position = new Vector2(0, profiles.list.Height / 2f + 50);
                button.Update();

                this.Update();
            }
        }

        public override void Unload()
        {
        }

        public override void Update()
        {
            // With no stored profiles, this screen opens AddProfile so that one can be created.
            if (BaseGame.Profiles.Profiles.Count == 0)
            {
                ScreenManager.AddScreen(new AddProfile(true), PlayerIndex.One);
            }

            // A count mismatch means profiles were added or removed, for example by
            // DeleteProfileAction from a row's confirm popup. All rows are then recreated and the
            // limit recomputed with the same rule as Activate.
            if (profiles.list.Items.Count != BaseGame.Profiles.Profiles.Count)
            {
                profiles.list.Items.Clear();

                foreach (FarmProfile item in BaseGame.Profiles.Profiles)
                {
                    profiles.list.AddItem(new ProfileButton(item, AnimationManager, this));
                }

                if (BaseGame.Profiles.Profiles.Count < 7)
                {
                    if (BaseGame.Profiles.Profiles.Count == 0)
                    {
                        profiles.list.Limit = 1;
                    }
                    else
                    {
                        profiles.list.Limit = BaseGame.Profiles.Profiles.Count;
                    }

                    profiles.list.UpdateRectangles();
                }
                else
                {
                    profiles.list.Limit = 6;
                    profiles.list.UpdateRectangles();
                }
            }

            // Anchors the add button to the list's bottom edge plus the layout's ProfileButtonY
            // offset, then refreshes its content origin.
            button.Position = new Vector2(0, profiles.list.Rectangle.Bottom + Layouts.Current.ProfileButtonY);
            button.Content.UpdateOrigin();

            profiles.Update();
            button.Update();
        }

        public override void HandleInput()
        {
            if (!TransitioningIn && !TransitioningOut)
            {
                button.HandleInput();
                profiles.HandleInput();

                if (button.Click)
                {
                    ScreenManager.AddScreen(new AddProfile(true), PlayerIndex.One);
                }

                // A row sets BaseGame.MouseCaptured when its delete button is clicked, so this
                // check will not count that click as a click away. Without a current profile the
                // screen stays open, so one must be chosen.
                if (BaseGame.LeftClick && !BaseGame.MouseCaptured)
                {
                    if (BaseGame.Profiles.CurrentProfile != null)
                    {
                        ExitScreen();
                    }
                }
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, BaseGame.Camera.GetTransform());
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, TransitionInOut.Value / 2));

            if (TransitioningIn || TransitioningOut)
            {
                // During transitions the menu's sprites get an alpha equal to
                // TransitionInOut.Value, and the menu is updated again before drawing.
                profiles.Sprites.Color = new Color(1, 1, 1, TransitionInOut.Value);

                profiles.Update();
                profiles.Draw(spriteBatch);

                button.DrawOpacity(spriteBatch, TransitionInOut.Value);
            }
            else
            {
                profiles.Draw(spriteBatch);
                button.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
