/*
 * One row of the profile picker, which draws the profile name, a highlight tinted by focus and
 * selection state, and a delete button. Clicking delete captures the mouse and opens a
 * ConfirmScreen that removes the profile through DeleteProfileAction. Any other left click inside
 * the row makes its profile current and closes the owning screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SymeMex;

namespace DalbeNix
{
    public class ProfileButton : LayoutBoxListed
    {
        public FarmProfile Profile;
        public Sprite highlight;
        /// <summary>
        /// A 1x1 white texture built once and shared by every row.
        /// </summary>
        public static Texture2D tex = TextureCreator.SolidColor(BaseGame.Graphics.GraphicsDevice, Color.White, 1, 1);
        private SpriteButton button;
        /// <summary>
        /// Highlight tints: blue marks focus, red marks selection, and TransparentWhite hides the
        /// highlight.
        /// </summary>
        private Color blue = new Color(167, 240, 255, 255);
        private Color red = new Color(255, 111, 114, 255);
        private GameScreen Screen;

        public ProfileButton(FarmProfile profile, AnimationManager anim, GameScreen screen)
        {
            InView = true;
            Active = true;
            Profile = profile;
            highlight = new Sprite(Textures.Stage.Highlight, anim);
            highlight.Color = Color.TransparentWhite;
            button = new SpriteButton(Textures.MainMenu.DeleteProfileButton1, Textures.MainMenu.DeleteProfileButton2, anim);
            Screen = screen;

            // Anchors the delete button by its center-right point inside the row.
            AddItem(new TextPositionRuleListed(button, -.083333333333f, 0, ImageOrigin.CenterRight));
        }

        public override void Update()
        {
            button.Update();
        }

        public override void HandleInput()
        {
            button.HandleInput();

            if (button.Click)
            {
                // The Profiles screen skips its close-on-click check while this flag is set, so
                // this click is not also treated as a click away.
                BaseGame.MouseCaptured = true;
                BaseGame.ScreenManager.AddScreen(new ConfirmScreen(Script.DeleteProfile + " " + Profile.Name + "?", new DeleteProfileAction(Profile)), PlayerIndex.One);
            }
            else if (BaseGame.LeftClick)
            {
                // A row is selected only when the click lands inside its rectangle and is not on
                // the delete button, since that case was handled above.
                if (Rectangle.Contains(BaseGame.MousePosition))
                {
                    BaseGame.Profiles.SetProfile(Profile);
                    Screen.ExitScreen();
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            highlight.DrawColoredInRectangle(spriteBatch, Rectangle.Rectangle, CyraRen.By(highlight.Color, Opacity));
            Text.Draw(spriteBatch, BaseGame.Font, Profile.Name, new Vector2(Rectangle.X, Rectangle.Center.Y), CyraRen.By(Color.White, Opacity), 1, ImageOrigin.CenterLeft);
            button.DrawOpacity(spriteBatch, Opacity);
        }

        public override void Select()
        {
            highlight.ColorTo(red, .5f);
        }

        public override void DeSelect()
        {
            if (Focused)
            {
                highlight.ColorTo(blue, .5f);
            }
            else
            {
                highlight.ColorTo(Color.TransparentWhite, .5f);
            }
        }

        /// <summary>
        /// Focus and DeFocus leave the highlight alone while the row is selected, so the red tint
        /// survives hover changes. DeSelect falls back to blue if the row is still focused, and
        /// clears the highlight otherwise.
        /// </summary>
        public override void Focus()
        {
            if (!Selected)
            {
                highlight.ColorTo(blue, .5f);
            }
        }

        public override void DeFocus()
        {
            if (!Selected)
            {
                highlight.ColorTo(Color.TransparentWhite, .5f);
            }
        }
    }
}
