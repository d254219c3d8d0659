/*
 * Works as a shop button that buys one thing for the stage, in one of three modes chosen by the
 * constructor used: a gatherer (hedgehog), a plant type, or an animal entry. Each constructor lays
 * out the same three pieces (picture, gold price text and a badge) through the base layout list,
 * and leaves the button inactive. Update refreshes the price text each frame from live data.
 * HandleInput pays and spawns the purchase, or flashes the money display red when it cannot be
 * paid. Draw shows the badge count for the current mode, and plant buttons also carry an upgrade
 * button that appears on hover.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SymeMex;
#endregion

namespace DalbeNix
{
    public class AnimalButton : LayoutBoxListed, Tooltiped
    {
        public Sprite animal;
        public AnimalEntry Entry;
        public PlantType PlantType;
        SpriteButton upgradebutton;
        public Text Price;
        /// <summary>
        /// Hedgehog and Plant select the mode; when both stay false the button works with Entry,
        /// and every branch in Update, HandleInput and Draw tests Hedgehog first, then Plant.
        /// </summary>
        public bool Hedgehog = false;
        public bool Plant = false;
        Stage Stage;
        Sprite Badge;
        /// <summary>
        /// Resting colour of the price and money texts; every red failure flash below fades back to
        /// it.
        /// </summary>
        Color gold = CyraRen.ToColor("EDCE66");

        /// <summary>
        /// Animal mode: the picture is texture 3 of the entry stepped one frame, and the price
        /// starts from the count of the entry's first condition item.
        /// </summary>
        public AnimalButton(Stage stage,AnimalEntry entry, AnimationManager animationmanager, int width, int height, ImageOrigin origintype)
        {
            Stage = stage;
            animal = new Sprite(entry.Textures[3]);
            animal.Scale = 0.5f;
            animal.Step(1);
            Entry = entry;
            Price = new Text(BaseGame.Font, animationmanager, Entry.Conditions.Items[0].Count.ToString(), ImageOrigin.Center);
            Price.Color = gold;
            Badge = new Sprite(Textures.Stage.Animal);
            base.AddItem(new PositionRuleListed(animal, 0, 0, ImageOrigin.Left,0.6f));
            base.AddItem(new PositionRuleListed(Price, 0, 0, ImageOrigin.Center));
            base.AddItem(new PositionRuleListed(Badge, 0.15f, 0.15f, ImageOrigin.TopLeft));
            base.UpdateAll();
            // With Active false, HandleInput ignores clicks on this button until its owner sets
            // Active.
            Active = false;
        }
        public AnimalButton(Stage stage, AnimalEntry entry, AnimationManager animationmanager, int width, int height)
            : this(stage,entry, animationmanager, width, height, ImageOrigin.Left)
        {

        }
        /// <summary>
        /// Gatherer mode: the price grows by 500 for each gatherer already on the stage, so with 2
        /// gatherers the text reads 500 + 2 * 500 = 1500.
        /// </summary>
        public AnimalButton(Stage stage, AnimationManager animationmanager, int width, int height, ImageOrigin origintype)
        {
            Stage = stage;
            animal = new Sprite(Textures.Animals.Hedgehog[3]);
            animal.Scale = 0.6f;
            animal.Step(1);
            Price = new Text(BaseGame.Font, animationmanager, 500+Stage.Gatherers.Count*500 + "", ImageOrigin.Center);
            Price.Color = gold;
            Badge = new Sprite(Textures.Stage.Animal);
            base.AddItem(new PositionRuleListed(animal, 0, 0, ImageOrigin.Left,0.6f));
            base.AddItem(new TextPositionRuleListed(Price, 0, 0, ImageOrigin.Center));
            base.AddItem(new PositionRuleListed(Badge, 0.15f, 0.15f, ImageOrigin.TopLeft));
            base.UpdateAll();
            Active = false;
            Hedgehog = true;
        }
        public AnimalButton(Stage stage,AnimationManager animationmanager, int width, int height)
            : this(stage, animationmanager, width, height, ImageOrigin.Left)
        {

        }
        /// <summary>
        /// Plant mode: the picture is stepped to its last pose and held there, and the badge uses
        /// the level texture instead of the animal one.
        /// </summary>
        public AnimalButton(Stage stage,PlantType entry, AnimationManager animationmanager, int width, int height, ImageOrigin origintype)
        {
            Stage = stage;
            animal = new Sprite(entry.Current.Texture, stage.AnimationManager);
            animal.Scale = 0.4f;
            animal.StepTo(animal.Entry.PosesRectangles.Length - 1);
            animal.IsMultiplePoses = false;
            PlantType = entry;
            Price = new Text(BaseGame.Font, animationmanager,
                PlantType.Current.Conditions.Items[0].Count.ToString(), ImageOrigin.Center);
            Price.Color = gold;
            Badge = new Sprite(Textures.Stage.Level);
            base.AddItem(new PositionRuleListed(animal, 0, 0, ImageOrigin.Left,0.6f));
            base.AddItem(new TextPositionRuleListed(Price, 0, 0, ImageOrigin.Center));
            base.AddItem(new PositionRuleListed(Badge, 0.15f, 0.15f, ImageOrigin.TopLeft));
            base.UpdateAll();
            Active = false;
            Plant = true;
            // The upgrade button is created only for plant types that are upgradeable at
            // construction, and its label is the price of the next level.
            if (PlantType.Upgradeable) { upgradebutton = new SpriteButton(Textures.Factories.UpgradeButton1, Textures.Factories.UpgradeButton2, animationmanager, 1, PlantType.NextLevel().LevelPrice.ToString()); upgradebutton.Padding = new Margin(25, 15); upgradebutton.Update(); upgradebutton.Position = new Vector2(Rectangle.Right - 50, Rectangle.Center.Y - 30); base.AddItem(new PositionRuleListed(upgradebutton, 0, 0.2f, ImageOrigin.Center, 1,true)); }
        }
        public AnimalButton(Stage stage,PlantType entry, AnimationManager animationmanager, int width, int height)
            : this(stage, entry, animationmanager, width, height, ImageOrigin.Left)
        {

        }
        public void Change()
        {
        }
        /// <summary>
        /// Recomputes the price text every frame so it follows gatherer count, plant level or entry
        /// cost changed elsewhere; the plant branch also relabels the upgrade button with the next
        /// level's price.
        /// </summary>
        public override void Update()
        {
            if (Hedgehog)
            {
                Price.SetText(500 + Stage.Gatherers.Count * 500 + "", ImageOrigin.Center);

            }
            else if (Plant)
            {
                Price.SetText(PlantType.Current.Conditions.Items[0].Count.ToString(), ImageOrigin.Center);
                if (PlantType.Upgradeable)
                {
                    upgradebutton.Content.SetText(PlantType.NextLevel().LevelPrice.ToString());
                    upgradebutton.Update();
                }
            }
            else
            {
                Price.SetText(Entry.Conditions.Items[0].Count.ToString(), ImageOrigin.Center);
            }
        }
        /// <summary>
        /// Keeps last frame's visibility so HandleInput can use a different hover area for showing
        /// and for hiding the upgrade button.
        /// </summary>
        bool WasUpgradeShown = false;
        public bool UpgradeShown = false;
        public override void HandleInput()
        {
            if (Plant)
            {
                if (PlantType.Upgradeable)
                {
                    // Once shown, the upgrade button stays until the pointer leaves the box
                    // extended 40 pixels downward; while hidden it appears only when the pointer
                    // enters the box trimmed by 5 pixels at the bottom, so the pointer can move
                    // just below the box without the button vanishing.
                    if (WasUpgradeShown)
                    {
                        if (!new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Width, Rectangle.Rectangle.Height + 40).Contains(BaseGame.MousePoint)) { UpgradeShown = false; }

                    }
                    else
                    {
                        if (new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Width, Rectangle.Rectangle.Height - 5).Contains(BaseGame.MousePoint)) { UpgradeShown = true; }
                    }
                    WasUpgradeShown = UpgradeShown;
                    upgradebutton.HandleInput();
                    // The click only counts while the button is visible (UpgradeShown).
                    if (UpgradeShown && upgradebutton.Click)
                    {
                        // The next level's conditions are checked and paid before Upgrade runs, so
                        // the cost is that of the level being bought; on success the picture
                        // flashes light blue and returns to white.
                        if (PlantType.NextLevel().LevelConditions.Check())
                        {
                            PlantType.NextLevel().LevelConditions.Pay();

                            PlantType.Upgrade();
                            animal.Colors.Clear();
                            animal.ColorTo(Color.LightBlue, 0.3f);
                            animal.AddColor(Color.White, 0.3f);
                            Sounds.Upgrade.Play();
                        }
                        else
                        {
                            // Cannot afford the upgrade: the money icon and number flash red back
                            // to gold and the upgrade label flashes red back to white, each colour
                            // list cleared first so the flash starts from an empty list.
                            Stage.Money.Colors.Clear();
                            Stage.Money.ColorTo(Color.Red, 0.3f);
                            Stage.Money.AddColor(gold, 0.3f);
                            Stage.MoneyNum.Colors.Clear();
                            Stage.MoneyNum.ColorTo(Color.Red, 0.3f);
                            Stage.MoneyNum.AddColor(gold, 0.3f);
                            upgradebutton.Content.Colors.Clear();
                            upgradebutton.Content.ColorTo(Color.Red, 0.3f);
                            upgradebutton.Content.AddColor(Color.White, 0.3f);
                        }
                    }
                }
                else { UpgradeShown = false; }
            }

            // A purchase needs the pointer over the box, the mouse not captured by another
            // element, Active set, and a left click this frame.
            if (Rectangle.Contains(BaseGame.MousePosition) && !BaseGame.MouseCaptured && Active)
            {
                if (BaseGame.LeftClick)
                {
                    if (Rectangle.Contains(BaseGame.MousePosition) && !BaseGame.MouseCaptured)
                    {
                        if (Hedgehog)
                        {
                            int price = 500 + Stage.Gatherers.Count * 500;
                            // Having exactly the price is enough: with 1000 money a price of 1000
                            // is paid.
                            if (Data.Money.Count >= price)
                            {
                                Data.Money.Count -= price;
                                Stage.Gatherers.Add(new Gatherer(Stage));
                            }
                            else
                            {
                                Stage.Money.Colors.Clear();
                                Stage.Money.ColorTo(Color.Red, 0.3f);
                                Stage.Money.AddColor(gold, 0.3f);

                                Stage.MoneyNum.Colors.Clear();
                                Stage.MoneyNum.ColorTo(Color.Red, 0.3f);
                                Stage.MoneyNum.AddColor(gold, 0.3f);

                                Price.Colors.Clear();
                                Price.ColorTo(Color.Red, 0.3f);
                                Price.AddColor(gold, 0.3f);
                            }
                        }
                        else if (Plant)
                        {
                            // The plant cost is checked here but paid only once an empty tile is
                            // found, so when every tile is taken nothing is paid and no feedback
                            // is shown.
                            if (PlantType.Current.Conditions.Check())
                            {
                                int secondHalfIndex = -1;
                                int firstHalfIndex = -1;
                                int tileIndex=0;
                                // Tiles are scanned alternating between two rows: even i walks the
                                // first row from index 0, odd i walks the second row from index
                                // Limit. With Limit 5 the order is 0, 5, 1, 6, 2, 7, so new plants
                                // fill both rows evenly.
                                for (int i = 0; i < Stage.Plants.Items.Count ; i++)
								{

                                    if (i % 2 == 0)
                                    {
                                        firstHalfIndex += 1;
                                       tileIndex =  firstHalfIndex;
                                    }
                                    else
                                    {
                                        secondHalfIndex += 1;
                                        tileIndex=(Stage.Plants.Limit+secondHalfIndex);
                                    }
									// The first empty tile found gets the plant, and the return
									// below ends HandleInput, so one click plants at most one
									// tile.
									if (Stage.Plants.Items[tileIndex] is EmptyPlantTile)
									{
										PlantType.Current.Conditions.Pay();
									

									Plant plant = new Plant(PlantType.Current, Stage);

									// A picture of the plant's first product fades in, holds and
									// fades out over the tile; its colour steps add up to 0.3 +
									// 0.4 + 0.3 = 1, the value passed to EndAnimation.
									Sprite sprite = new Sprite(PlantType.Current.Products[0].Item.Texture, Stage.AnimationManager, ImageOrigin.BottomCenter, true);
									sprite.Position = Stage.Plants.Items[tileIndex].Rectangle.Center;
									sprite.ColorFromTo(Color.TransparentWhite, Color.White, 0.3f);
									sprite.AddColor(Color.White, 0.4f);
									sprite.AddColor(Color.TransparentWhite, 0.3f);
									Stage.AnimationManager.AddAnimation(new EndAnimation(sprite, 1));

									// ExchangeItem puts the new plant in the empty tile's place,
									// and the plant's dirt then flashes sky blue and fades out.
									Stage.Plants.ExchangeItem(Stage.Plants.Items[tileIndex], plant);
									plant.Dirt.Colors.Clear();
									plant.Dirt.ColorTo(Color.SkyBlue, 0.3f);
									plant.Dirt.AddColor(Color.TransparentWhite, 0.3f);
									Sounds.Dig.Play();
									return;
									}
								}
                            }
                            else
                            {
                                Stage.Money.Colors.Clear();
                                Stage.Money.ColorTo(Color.Red, 0.3f);
                                Stage.Money.AddColor(gold, 0.3f);

                                Stage.MoneyNum.Colors.Clear();
                                Stage.MoneyNum.ColorTo(Color.Red, 0.3f);
                                Stage.MoneyNum.AddColor(gold, 0.3f);

                                Price.Colors.Clear();
                                Price.ColorTo(Color.Red, 0.3f);
                                Price.AddColor(gold, 0.3f);
                            }
                        }
                        else
                        {

                            // Animal mode reads the shared record in Data.Animals at the entry's
                            // index: it checks its conditions, adds the new animal to the stage,
                            // raises the owned count by one and then pays.
                            if (Data.Animals[(int)Entry].Conditions.Check())
                            {
                                Animal animal = new Animal(Entry, Stage);
                                Stage.Animals.Add(animal);
                                Data.Animals[(int)Entry].Count += 1;
                                Data.Animals[(int)Entry].Conditions.Pay();
                                // Chickens, sheep and cows also go into their own lists; other
                                // entries only go into Stage.Animals.
                                if (animal.Entry == Data.Chicken) { Stage.Chickens.Add(animal); }
                                else if (animal.Entry == Data.Sheep) { Stage.Sheep.Add(animal); }
                                else if (animal.Entry == Data.Cow) { Stage.Cows.Add(animal); }

                            }
                            else
                            {


                                Stage.Money.Colors.Clear();
                                Stage.Money.ColorTo(Color.Red, 0.3f);
                                Stage.Money.AddColor(gold, 0.3f);

                                Stage.MoneyNum.Colors.Clear();
                                Stage.MoneyNum.ColorTo(Color.Red, 0.3f);
                                Stage.MoneyNum.AddColor(gold, 0.3f);

                                Price.Colors.Clear();
                                Price.ColorTo(Color.Red, 0.3f);
                                Price.AddColor(gold, 0.3f);
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// The badge text shows the gatherer count, the plant's current level or the number of
        /// owned animals at the badge position; the upgrade button is drawn only while hovered,
        /// faded with the box opacity.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            animal.Draw(spriteBatch);
            Price.Draw(spriteBatch);
            if (Hedgehog)
            {
                Badge.Draw(spriteBatch);
                Text.Draw(spriteBatch, BaseGame.Font, Stage.Gatherers.Count.ToString(), Badge.Position, Color.White);
            }
            else if (Plant)
            {
                Badge.Draw(spriteBatch);
                Text.Draw(spriteBatch, BaseGame.Font, PlantType.CurrentLevel.ToString(), Badge.Position, Color.White);
                if (PlantType.Upgradeable && UpgradeShown)
                {
                    upgradebutton.DrawOpacity(spriteBatch, base.Opacity);
                }
            }
            else
            {
                Badge.Draw(spriteBatch);
                Text.Draw(spriteBatch, BaseGame.Font, Entry.Count.ToString(), Badge.Position, Color.White);
            }
        }
        /// <summary>
        /// Buttons that are not in gatherer mode draw a tooltip, placing the entry's producer at
        /// the right edge of the given rectangle and drawing it from the top centre.
        /// </summary>
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            if (!Hedgehog)
            {
                Entry.Producer.Position = new Vector2(rect.Right, rect.Center.Y);
                Entry.Producer.Draw(spritebatch, new Vector2(rect.Center.X, rect.Top), opacity);
            }
        }

    }
}
