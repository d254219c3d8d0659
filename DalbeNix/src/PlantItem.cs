/*
 * Draws one row of a plant list and lets the player upgrade that plant. The constructor builds the
 * plant sprite, product icon, name, price and level badge, and registers them with position rules
 * as fractions of the row. When the entry is upgradeable, it also builds an upgrade button. Each
 * frame, Update refreshes the button's price and HandleInput pays for and applies an upgrade, or
 * flashes the money labels red if the player can't afford it. Draw paints a striped background,
 * the highlight tint, the content and the level number. Select, DeSelect, Focus and DeFocus fade
 * the highlight, with selection taking priority over focus.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    public class PlantItem : LayoutBoxListed, Tooltiped
    {
        public PlantType Entry;
        public Sprite sprite;
        public Sprite productsprite;
        public Text Name;
        public Text Price;
        public Sprite highlight;
        private SpriteButton upgradebutton;
        private Stage Stage;

        /// <summary>
        /// focusColor and red hold identical colour values, so hover and selection fade to the same tint.
        /// </summary>
        private Color focusColor = new Color(1.0f, 0.43529411764f, 0.44705882352f, 1.0f);
        private Color red = new Color(1.0f, 0.43529411764f, 0.44705882352f, 1.0f);
        private Color gold = CyraRen.ToColor("EDCE66");

        private Sprite Badge = new Sprite(Textures.Stage.Level);

        /// <summary>
        /// Needs entry.Current to have at least one product and one condition, because Products[0]
        /// and Conditions[0] are read here, in Draw and on every price refresh.
        /// </summary>
        public PlantItem(Stage stage, PlantType entry, AnimationManager anim)
        {
            Stage = stage;
            InView = true;
            this.Active = true;
            this.Entry = entry;
            this.sprite = new Sprite(entry.Current.Texture, anim, ImageOrigin.CenterLeft);
            // Steps to the last pose in the texture and turns off multi-pose mode, so the row
            // shows that single frame.
            this.sprite.StepTo(entry.Current.Texture.PosesRectangles.Length - 1);
            this.sprite.IsMultiplePoses = false;
            this.productsprite = new Sprite(entry.Current.Products[0].Item.Texture, ImageOrigin.BottomCenter);
            this.Name = new Text(BaseGame.Font, anim, entry.Current.Name, ImageOrigin.CenterLeft);
            this.Price = new Text(BaseGame.Font, anim, entry.Current.Conditions[0].Count.ToString(), ImageOrigin.TopLeft);
            this.Price.Color =gold;

            this.AddItem(new TextPositionRuleListed(Name, 0.22f, 0.2f, ImageOrigin.LeftUp));
            this.AddItem(new TextPositionRuleListed(Price, 0f, 0.1f, ImageOrigin.TopLeft));
            // The horizontal fraction works out to 0.2 × 200 / 900 ≈ 0.0444.
            this.AddItem(new PositionRuleListed(Badge, 0.2f * (200f / 900f), 0.2f, ImageOrigin.LeftUp));
            this.AddItem(new PositionRuleListed(productsprite, 0.17777778f, 0f, ImageOrigin.BottomCenter, 0.5f));

            this.highlight = new Sprite(Textures.Stage.Highlight, anim);
            this.highlight.Color = Color.TransparentWhite;

            // The button is built only when Upgradeable is already true here. Update, HandleInput
            // and Draw use it whenever Entry.Upgradeable is true.
            if (entry.Upgradeable==true)
            {
                this.upgradebutton = new SpriteButton(Textures.Factories.UpgradeButton1, Textures.Factories.UpgradeButton2, anim, 1f, Entry.NextLevel().LevelPrice.ToString());
                this.upgradebutton.Padding = new Margin(25, 15);
                this.upgradebutton.Update();
                this.upgradebutton.Position = new Vector2(Rectangle.Right - 50, Rectangle.Center.Y - 30);
                this.AddItem(new PositionRuleListed(upgradebutton, -0.11111111f, 0.2f, ImageOrigin.CenterRight));
            }
        }

        /// <summary>
        /// Rewrites the button caption every frame from NextLevel().LevelPrice, so after an upgrade
        /// it shows the price of the level after that.
        /// </summary>
        public override void Update()
        {
            if (Entry.Upgradeable == true)
            {
                upgradebutton.Content.SetText(Entry.NextLevel().LevelPrice.ToString());
                this.upgradebutton.Update();
            }
        }

        public override void HandleInput()
        {
            if (Entry.Upgradeable == true)
            {
                this.upgradebutton.HandleInput();

                //Upgrade
                if (upgradebutton.Click == true)
                {
                    // LevelConditions.Check decides affordability. Only after it returns true is
                    // the cost taken and the level raised.
                    if (Entry.NextLevel().LevelConditions.Check() == true)
                    {
                        // Pay runs before Upgrade, so both NextLevel() calls act on the level
                        // being bought.
                        Entry.NextLevel().LevelConditions.Pay();
                        Entry.Upgrade();
                        // Clearing Colors first drops any flash still queued. ColorTo then
                        // AddColor fades to light blue and back to white, at 0.3 for each leg.
                        sprite.Colors.Clear();
                        sprite.ColorTo(Color.LightBlue, 0.3f);
                        sprite.AddColor(Color.White, 0.3f);
                        Name.Colors.Clear();
                        Name.ColorTo(Color.LightBlue, 0.3f);
                        Name.AddColor(Color.White, 0.3f);
                    }
                    else
                    {
                        // On failure the money label and number flash red, then return to gold.
                        // The button caption flashes red, then returns to white.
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
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Alpha is (Index % 2) × 0.1: 0 for even rows and 0.1 for odd rows, which gives
            // alternating stripes.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, new Color(0f, 0f, 0f, (Index % 2)*0.1f));
            highlight.DrawColoredInRectangle(spriteBatch, Rectangle.Rectangle, CyraRen.By(highlight.Color, Opacity));
            // Fits the sprite to the row height. For example, a row 180 high, a frame 90 high and
            // CurrentScale 2 give 180 / 90 × 1 / 2 = 1.
            this.sprite.Scale = (Rectangle.Height / this.sprite.currentrect.Height) * 1 / this.sprite.Entry.CurrentScale;
            this.sprite.Position = new Vector2(Rectangle.X, Rectangle.Center.Y);
            this.sprite.DrawOpacity(spriteBatch, Opacity);
            this.productsprite.DrawOpacity(spriteBatch, Opacity);
            this.Name.DrawOpacity(spriteBatch, Opacity);
            // The price is re-read on every draw because Upgrade can change Entry.Current and so
            // its first condition count.
            this.Price.SetText(this.Entry.Current.Conditions[0].Count.ToString());
            this.Price.DrawOpacity(spriteBatch, Opacity);
            this.Badge.DrawColored(spriteBatch, CyraRen.By(Color.White,Opacity));
            // Draws the current level number at the badge's position, with the badge's opacity and
            // the row's Scale.
            Text.Draw(spriteBatch, BaseGame.Font, Entry.CurrentLevel.ToString(), Badge.Position, CyraRen.By(Color.White,Opacity), Scale);
            if (Entry.Upgradeable == true)
                this.upgradebutton.DrawOpacity(spriteBatch, Opacity);
        }

        public override void Select()
        {
            this.highlight.ColorTo(red, 0.5f);
        }
        /// <summary>
        /// When deselected, the highlight falls back to the focus tint if the mouse still focuses
        /// the row, and otherwise fades out.
        /// </summary>
        public override void DeSelect()
        {
            if (Focused == true)
                this.highlight.ColorTo(focusColor, 0.5f);
            else
                this.highlight.ColorTo(Color.TransparentWhite, 0.5f);
        }
        /// <summary>
        /// Focus and DeFocus leave the highlight alone while the row is selected, so the selection
        /// tint is not overwritten.
        /// </summary>
        public override void Focus()
        {
            if (Selected == false)
                this.highlight.ColorTo(focusColor, 0.5f);
        }
        public override void DeFocus()
        {
            if (Selected == false)
                this.highlight.ColorTo(Color.TransparentWhite, 0.5f);
        }

        /// <summary>
        /// Moves the current level's Producer to the right edge of rect, at its vertical centre,
        /// then draws it, passing rect's top-centre point.
        /// </summary>
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            Entry.Current.Producer.Position = new Vector2(rect.Right, rect.Center.Y);
            Entry.Current.Producer.Draw(spritebatch, new Vector2(rect.Center.X, rect.Top), opacity);
        }
    }
}
