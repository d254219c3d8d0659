/*
 * Shows a pop-up menu of buildings that the current stage allows and lets the player place one on
 * the selected tile. The constructor fills the menu from the stage's storage and factory flags and
 * hides it. Open then shows it at the mouse. HandleInput reads left clicks while the menu is
 * active. A selected item is built as a new Storage or Factory and checked against its conditions.
 * If the check passes, it replaces the selected tile, is paid for, and the screen exits; if not,
 * the money flashes red. A click outside the menu closes it. Update keeps the balance text
 * current, and Draw dims the scene and fades the money display with the transition.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// Pop-up menu for choosing a building for the selected empty tile, charging its cost when the
    /// choice is made.
    /// </summary>
    public class ToolSelect : GameScreen
    {
        public Menu<FactoryItem> FactoryMenu;
        public Tooltip Tooltip;
        public Stage Stage;
        public Sprite Money;
        public Text MoneyNum;

        /// <summary>
        /// Resting color of the balance and of item prices; every red flash fades back to it.
        /// </summary>
        Color gold = CyraRen.ToColor("EDCE66");

        public ToolSelect(Stage stage)
        {
            AlwaysUpdating = true;
            Popup = true;
            this.Stage = stage;
            TransitionInTime = 1f;
            TransitionOutTime = .5f;

            FactoryMenu = new Menu<FactoryItem>(AnimationManager, 0, 0, 300, 100, 3, Textures.Stage.UI, 40, 40, true);

            // A flag of 1 marks what this stage allows; each allowed item adds 72 pixels to the
            // menu height.
            if (Stage.Entry.Storage == 1)
            {
                FactoryMenu.list.AddItem(new FactoryItem(Data.Storage, Stage, AnimationManager));
                FactoryMenu.Sprites.Height += 72;
            }

            for (int i = 0; i < Stage.Entry.Factories.Length; i++)
            {
                if (Stage.Entry.Factories[i] == 1)
                {
                    // The menu item for flag i uses Data.Factories at the same index, so both
                    // arrays must stay aligned.
                    FactoryMenu.list.AddItem(new FactoryItem(Data.Factories[i], Stage, AnimationManager));
                    // For example, three allowed items add 216 pixels in total.
                    FactoryMenu.Sprites.Height += 72;
                }
            }

            // The menu starts hidden, and Open shows it only from this state.
            FactoryMenu.Active = false;
            FactoryMenu.Color = CyraRen.ToColor("d9e9f3");

            Tooltip = new Tooltip(Textures.Stage.UI, 40, 40, AnimationManager);

            Money = new Sprite(Textures.Products.Money, AnimationManager, ImageOrigin.Center);
            Money.Scale = 0.5f;
            // Shows the balance at construction time; Update replaces this text every frame.
            MoneyNum = new Text(BaseGame.Font, AnimationManager, Data.Money.Count.ToString(), ImageOrigin.Left);
            MoneyNum.Color = gold;
        }
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                Exiting = false;
                // Highlights the tile being built on while the menu is open.
                if (Stage.Factories.Selected is EmptyFactoryTile)
                {
                    (Stage.Factories.Selected as EmptyFactoryTile).sprite.Color = Color.SkyBlue;
                }
            }
        }
        public override void Layout()
        {
            FactoryMenu.Layout(Layouts.Current.FactoriesMenu);
        }
        public override void Unload()
        {
        }

        /// <summary>
        /// Does nothing while the menu is already showing, so repeated calls do not move an open
        /// menu.
        /// </summary>
        public void Open()
        {
            if (!FactoryMenu.Active)
            {
                // Places the menu at the current mouse position and passes the inner resolution's
                // width and height along with it.
                FactoryMenu.Show(BaseGame.MousePosition, BaseGame.Resolution.Inner.Rectangle.Width, BaseGame.Resolution.Inner.Rectangle.Height);
            }
        }

        public override void Update()
        {
            // The menu updates before the tooltip, and the money text is set after both.
            FactoryMenu.Update();

            Tooltip.Update();

            // Refreshed each frame so that the balance shows payments made elsewhere.
            MoneyNum.SetText(Data.Money.Count.ToString());

            // The level-2 tutorial check runs only while that stage is not yet completed.
            if (Stage.Entry.Level == 2 && !Stage.Entry.Completed)
            {
                StageTutorial2.Check(Stage);
            }
        }
        public override void HandleInput()
        {
            // The menu handles input first, and the selection it leaves is what the click below
            // acts on.
            FactoryMenu.HandleInput();

            // Clicks are ignored while the menu is hidden, but the tooltip still receives input at
            // the end.
            if (FactoryMenu.Active)
            {
                if (BaseGame.LeftClick)
                {
                    if (FactoryMenu.Rectangle.Contains(BaseGame.MousePoint))
                    {
                        // A click inside the menu with no item selected changes nothing.
                        if (FactoryMenu.list.Selected != null)
                        {
                            if (FactoryMenu.list.Selected.IsStorage)
                            {
                                StorageType type = FactoryMenu.list.Selected.StorageType;

                                // The storage is created before the check, so it exists even when
                                // the player cannot afford it; only a passing check places it.
                                Storage storage = new Storage(type, Stage);

                                // Checks the cost against the new building's conditions, but Pay
                                // is called on the type's conditions.
                                if (storage.Current.Conditions.Check())
                                {
                                    // Places the building, then pays, then applies it; the menu
                                    // closes before the screen exits.
                                    Stage.Factories.ExchangeItem(Stage.Factories.Selected, storage);
                                    FactoryMenu.Hide();
                                    type.Current.Conditions.Pay();
                                    storage.Change();

                                    ExitScreen();

                                    Sounds.Factory.Play();

                                    Tooltip.Hide(0f);
                                }
                                else
                                {
                                    // Cannot afford it: the balance and the price flash red, then
                                    // go back to gold over 0.3 seconds each.
                                    Money.Colors.Clear();
                                    // Clearing the queued colors first restarts the flash on each
                                    // failed click instead of adding to an unfinished one.
                                    Money.ColorTo(Color.Red, 0.3f);
                                    Money.AddColor(gold, 0.3f);
                                    MoneyNum.Colors.Clear();
                                    MoneyNum.ColorTo(Color.Red, 0.3f);
                                    MoneyNum.AddColor(gold, 0.3f);

                                    FactoryMenu.list.Selected.Price.Colors.Clear();
                                    FactoryMenu.list.Selected.Price.ColorTo(Color.Red, 0.3f);
                                    FactoryMenu.list.Selected.Price.AddColor(gold, 0.3f);
                                }

                                // Clears the selection whether or not the purchase succeeded, so
                                // the next click starts fresh.
                                FactoryMenu.DeselectAll();
                                // Also removes focus from every list item along with the
                                // selection.
                                FactoryMenu.list.DefocusAll();
                            }
                            else
                            {


                                // Non-storage items carry a FactoryType in Entry, and this branch
                                // follows the same steps as the storage branch.
                                FactoryType type = FactoryMenu.list.Selected.Entry;

                                Factory factory = new Factory(type, Stage);

                                // As with storage, the check uses the new factory's Current
                                // conditions while the payment uses the type's.
                                if (factory.Current.Conditions.Check())
                                {
                                    // The selected tile is exchanged before the menu hides and
                                    // before payment.
                                    Stage.Factories.ExchangeItem(Stage.Factories.Selected, factory);
                                    FactoryMenu.Hide();
                                    type.Current.Conditions.Pay();
                                    factory.Change();

                                    ExitScreen();

                                    Sounds.Factory.Play();

                                    Tooltip.Hide(0f);
                                }
                                else
                                {
                                    Money.Colors.Clear();
                                    Money.ColorTo(Color.Red, 0.3f);
                                    Money.AddColor(gold, 0.3f);
                                    MoneyNum.Colors.Clear();
                                    MoneyNum.ColorTo(Color.Red, 0.3f);
                                    MoneyNum.AddColor(gold, 0.3f);

                                    FactoryMenu.list.Selected.Price.Colors.Clear();
                                    FactoryMenu.list.Selected.Price.ColorTo(Color.Red, 0.3f);
                                    FactoryMenu.list.Selected.Price.AddColor(gold, 0.3f);
                                }

                                FactoryMenu.DeselectAll();
                                FactoryMenu.list.DefocusAll();
                            }

                            // Resets the mouse idle timer.
                            BaseGame.MouseStill = 0f;
                        }
                    }
                    else
                    {
                        // A click outside the menu cancels and closes the pop-up without buying
                        // anything.
                        FactoryMenu.Hide();
                        // Exits without changing the selected tile or the balance.
                        ExitScreen();
                        Tooltip.Hide(0f);
                    }
                }
            }

            // Runs on every frame, whether or not the menu is active.
            Tooltip.HandleInput();
        }
        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // Darkens the scene behind the pop-up, reaching half opacity when the transition is
            // complete.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, this.TransitionInOut.Value / 2));

            // The money icon and number are drawn relative to x = 0 and the top edge of this
            // screen's rectangle.
            Vector2 topleft = new Vector2(0, Rectangle.Top);

            // Both colors are scaled by the transition value, so the balance fades in and out with
            // the pop-up.
            Money.DrawColoredInPosition(spriteBatch, topleft, CyraRen.By(Money.Color, this.TransitionInOut.Value));
            MoneyNum.DrawColoredInPosition(spriteBatch, topleft, CyraRen.By(MoneyNum.Color, this.TransitionInOut.Value));

            // Unlike the money display, the menu is drawn without the transition value in both
            // branches.
            if (TransitioningOut || TransitioningIn)
            {
                FactoryMenu.Draw(spriteBatch);
            }
            else
            {
                FactoryMenu.Draw(spriteBatch);
            }

            // Drawn after the menu so the tooltip appears above it.
            Tooltip.Draw(spriteBatch);

            spriteBatch.End();
        }
    }
}
