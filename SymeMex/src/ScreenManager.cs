/*
 * Keeps the game's screens in a list ordered bottom to top and drives them as an XNA game
 * component. Each Update first advances the shared AnimationManager. It then updates a snapshot of
 * the screens from bottom to top, giving input only to the topmost, and finally recomputes which
 * screens are visible and active. Draw paints every visible screen in list order, so upper screens
 * cover lower ones. AddScreen and RemoveScreen start the transitions between the old and new top
 * screens and register each screen's transition with the animation manager.
 */
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    public class ScreenManager : DrawableGameComponent
    {
        private const string StateFilename = "ScreenManagerState.xml";
        /// <summary>
        /// Bottom-to-top stack; the last element is the top screen.
        /// </summary>
        private List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// When true, screens keep updating, without input, while the game window is not active.
        /// </summary>
        public bool UpdatesUnfocused = false;
        private bool isInitialized;
        /// <summary>
        /// Shared by all screens: AddScreen registers each screen's TransitionInOut here and
        /// RemoveScreen unregisters it.
        /// </summary>
        public AnimationManager AnimationManager = new AnimationManager();
        /// <summary>
        /// Counters for chained removals, consumed by RemoveScreen.
        /// </summary>
        public int RemoveMore = 0;
        public int ExitMore = 0;

        public ScreenManager(Game game) : base(game) { }

        /// <summary>
        /// Until this runs, AddScreen only stores screens, and LoadContent activates them later.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }

        protected override void LoadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.Activate(false);
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.Unload();
            }
        }

        /// <summary>
        /// Walks from the top down, clearing Active. Popups stay visible and are passed over; the
        /// first non-popup also stays visible, and every screen below it is hidden. For example,
        /// with Menu, Game and Pause (a popup) from bottom to top, Pause and Game are shown and
        /// Menu is hidden. Afterwards only the top screen is marked Active.
        /// </summary>
        public void UpdateOrder()
        {
            List<GameScreen> temp = new List<GameScreen>();
            foreach (GameScreen screen in screens)
            {
                temp.Add(screen);
            }
            bool transitioned = false;
            for (int i = temp.Count - 1; i >= 0; i--)
            {
                GameScreen current = temp[i];
                current.Active = false;
                if (transitioned)
                {
                    current.Hidden = true;
                }
                else
                {
                    if (current.Popup)
                    {
                        current.Hidden = false;
                    }
                    else
                    {
                        if (!(current.Popup))
                        {
                            current.Hidden = false;
                            transitioned = true;
                        }
                    }
                }
            }
            if (screens.Count > 0)
            {
                screens[screens.Count - 1].Active = true;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Animations advance first, so transition values are current before screens read them.
            AnimationManager.Update(BaseGame.GameTime);

            // Updating a queue copy lets screens add or remove screens during their update without
            // changing the list being walked. A foreach over the list would throw an exception on
            // such a change.
            Queue<GameScreen> screensToUpdate = new Queue<GameScreen>();
            foreach (GameScreen screen in screens)
            {
                screensToUpdate.Enqueue(screen);
            }

            // True when the game window is active; this gates input.
            bool gameIsActive = Game.IsActive;

            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate.Dequeue();

                // Transitions advance for every screen, including exiting and covered ones, using
                // BaseGame's elapsed seconds.
                if (screen.TransitioningIn || screen.TransitioningOut)
                {
                    screen.UpdateTransitions((float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds);
                }

                if (!(screen.Exiting))
                {

                    // An empty queue means this is the top screen. It alone gets HandleInput, and
                    // only while the window is active; when unfocused it updates only if
                    // UpdatesUnfocused is set.
                    if (screensToUpdate.Count == 0)
                    {
                        if (gameIsActive == true)
                        {
                            screen.BaseUpdate();
                            screen.Update();
                            screen.HandleInput();
                        }
                        else if (UpdatesUnfocused)
                        {
                            screen.BaseUpdate();
                            screen.Update();
                        }
                    }
                    else if ((screen.ActiveWhenCovered) && ((gameIsActive) || (UpdatesUnfocused)))
                    {
                        // Covered screens update only when ActiveWhenCovered is set and the game
                        // is focused or UpdatesUnfocused allows it; they never get input.
                        screen.BaseUpdate();
                        screen.Update();
                    }
                }
                else if (screen.AlwaysUpdating)
                {
                    // Exiting screens update only when AlwaysUpdating is set. An exiting top
                    // screen gets no input, so no screen handles input that frame.
                    if ((gameIsActive) || (UpdatesUnfocused))
                    {
                        screen.BaseUpdate();
                        screen.Update();
                    }
                }
            }
            // Runs after all updates, so additions and removals made this frame are reflected
            // before Draw.
            UpdateOrder();
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (!screen.Hidden)
                {
                    screen.Draw();
                }
            }
        }

        public GameScreen[] GetScreens()
        {
            // Returns an array copy, so callers can iterate it while screens are added or removed.
            return screens.ToArray();
        }
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer = null)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;

            if (screens.Count > 0)
            {

                // A new screen that is neither a popup nor a full popup makes the current top
                // transition out; popups and full popups leave it in place.
                if ((!screen.Popup) && (!screen.FullPopup))
                {
                    screens[screens.Count - 1].TransitionOut();
                }
            }

            // Before Initialize the screen is only stored; LoadContent activates it later, without
            // Layout or a transition-in.
            if (isInitialized)
            {
                screen.Activate(false);
                screen.Layout();
                AnimationManager.AddAnimation(screen.TransitionInOut);
                screen.TransitionIn();
            }
            
            // Appended last, so it becomes the top and is marked Active by the next UpdateOrder.
            screens.Add(screen);
        }
        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
            {
                screen.Unload();
            }
            screens.Remove(screen);
            AnimationManager.RemoveAnimation(screen.TransitionInOut);
            // RemoveMore chains removals of the new top screen, one per count, and each recursive
            // call checks the counter again. With RemoveMore 2, removing A also removes the next
            // two top screens, and the ExitMore and transition-in step then runs only for the last
            // one.
            if (RemoveMore > 0)
            {
                RemoveMore--;
                if (screens.Count > 0)
                {
                    RemoveScreen(screens[screens.Count - 1]);
                }
            }
            else
            {
                // ExitMore asks the new top screen to exit through ExitScreen instead of removing
                // it directly, one screen per count.
                if (ExitMore > 0)
                {
                    ExitMore--;
                    if (screens.Count > 0)
                    {
                        screens[screens.Count - 1].ExitScreen();
                    }
                }
                else
                {
                    // Undoes AddScreen's transition-out: when removing a non-popup uncovers a
                    // screen, that screen transitions back in, while removing a popup leaves the
                    // screen below untouched.
                    if ((screens.Count > 0) && (!screen.Popup) && (!screen.FullPopup))
                    {
                        screens[screens.Count - 1].TransitionIn();
                    }
                }
            }
        }
        public void GoTo(GameScreen screen)
        {
            // Delegates to the top screen; with no screens the index is -1 and the list throws
            // ArgumentOutOfRangeException.
            screens[screens.Count - 1].GoTo(screen);
        }
        public void GoTo(GameScreen screen1, GameScreen screen2)
        {
            screens[screens.Count - 1].GoTo(screen1, screen2);
        }
        public void GoTo(GameScreen screen1, GameScreen screen2, GameScreen screen3)
        {
            screens[screens.Count - 1].GoTo(screen1, screen2, screen3);
        }
        public void Deactivate()
        {
        }
        public bool Activate(bool instancePreserved)
        {
            return false;
        }
    }
}
