using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself.  Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take a longer amount of time we instead transition off to a blank screen,
    /// load the new screen, then finally transition off the loading screen.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        bool loadingIsSlow;
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        #endregion

        #region Initialization


        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
     
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;
        }


        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                            loadingIsSlow, screensToLoad);
            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {


            // Set by Draw once this screen is the only one left, so the new screens are added only
            // after all old screens have finished leaving.
            if (otherScreensAreGone)
            {
                // Removed before the new screens are added, so it is not counted among them.
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries in the load list are skipped.
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();

            }
        }

        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw()
        {
            // Checked in Draw, so the hand-over happens on the frame after every other screen is
            // gone.
            if (Active && ScreenManager.GetScreens().Length == 1)
            {

                otherScreensAreGone = true;

            }
            if (loadingIsSlow)
            {

                SpriteBatch spriteBatch = BaseGame.SpriteBatch;

                spriteBatch.Begin();
                // The slow loading display shows the total game time in seconds.
                Text.Draw(spriteBatch, BaseGame.Font, BaseGame.GameTime.TotalGameTime.TotalSeconds.ToString(), new Vector2(300, 300), Color.White);
                spriteBatch.End();
            }
        }


        #endregion

    }

}
