/*
 * Builds a full-screen popup that lists the player's animals, gatherers and products as rows, lets
 * the player mark quantities to sell, and changes the game data only when the sell button is
 * clicked. Selling owns two grids: Grid holds one SellEntry per sellable kind plus an empty
 * separator row, and Sold is rebuilt every Update from the SoldEntry of each row whose Sold count
 * is above zero, while Sum totals their value. Each SellEntry keeps its pending Sold count and its
 * paired SoldEntry's copy in step, and the X on a SoldEntry zeroes both. SellEntry.Sell moves
 * money and stock, while cancel, Space and Escape close the screen without calling it.
 */
using System;
using System.Linq;
using SymeMex;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace DalbeNix
{
    /// <summary>
    /// ItemHeight and ItemsCount are settled in the constructor before any row is built, because
    /// each SellEntry reads ItemHeight to place its name text; Layout later re-derives them from
    /// Grid.Items.Count.
    /// </summary>
    public class Selling : GameScreen
    {

        Sprite background,paper,shadow;
        /// <summary>
        /// Rows for sale, in the order the constructor adds them.
        /// </summary>
        public LineGrid<SellEntry> Grid;
        /// <summary>
        /// SoldItems of the marked rows, cleared and refilled on every Update.
        /// </summary>
        public LineGrid<SoldEntry> Sold;
        /// <summary>
        /// Row height in pixels, 100, 75 or 50 depending on the row count; Draw uses it for the
        /// stripe bands and each SellEntry for its name offset.
        /// </summary>
        public int ItemHeight = 50;
        public SpriteButton sellbutton,cancelbutton;
        /// <summary>
        /// Number of distinct non-empty rows with a pending sale, recounted in HandleInput;
        /// non-hedgehog rows refuse to start a new sale once this reaches 15.
        /// </summary>
        public int totalsold;
        /// <summary>
        /// Pending sale value, rebuilt from zero each Update as the sum of Sold * Price over the
        /// marked rows.
        /// </summary>
        int Sum;
        Stage Stage;
        /// <summary>
        /// First the number of rows the constructor will create, then reused as the number of
        /// background stripe bands Draw paints, capped to 9, 12 or 18 once there are more than 9
        /// rows.
        /// </summary>
        public int ItemsCount;

        public Selling(Stage stage)
        {

            Stage = stage;

            FullPopup = true;

            Grid = new LineGrid<SellEntry>(false, ListDirection.YDown, 18, ImageOrigin.LeftUp, 460, 50, Rectangle.Rectangle.Left, 50 + Rectangle.Rectangle.Bottom);

            Sold = new LineGrid<SoldEntry>(false, ListDirection.XLeft, 16, ImageOrigin.BottomLeft, 315, 50, Rectangle.Rectangle.Left - 300, Rectangle.Rectangle.Top - 200);
            

            // Counting pass that mirrors the adding pass below row for row, so the row height can
            // be chosen before any SellEntry is built.
            for (int i = 0; i < Data.Animals.Count; i++)
            {
                if (Data.Animals[i].Count > 0)
                    ItemsCount++;
            }

            if (Stage.Gatherers.Count > 0)
                ItemsCount++;

            // One extra slot for the empty separator between animals and gatherers and the
            // products; it is counted only when something precedes it and at least one product is
            // in stock. Example: 2 animals, gatherers present and 3 stocked products give 2 + 1 +
            // 1 + 3 = 7 rows.
            if (ItemsCount > 0)
            {
                for (int i = 0; i < Data.Products.Count; i++)
                {
                    if (Data.Products[i].Count>0)
                        { ItemsCount++; break; }
                }
            }

            for (int i = 0; i < Data.Products.Count; i++)
            {
                if (Data.Products[i].Count > 0)
                    ItemsCount++;
            }

            // Row height by row count: up to 9 rows keeps ItemsCount as is at 100 each, 10 to 18
            // rows stripe 9 bands of 100, 19 to 24 stripe 12 bands of 75, and more stripe 18 bands
            // of 50, so every capped case covers 900 pixels.
            if (ItemsCount <= 9)
            {
                
                ItemHeight = 100;
            }
            else if (ItemsCount <= 18)
            {
                ItemHeight = 100;
                ItemsCount = 9;
            }
            else if (ItemsCount <= 24)
            {
                ItemHeight = 75;
                ItemsCount = 12;
            }
            else
            {
                ItemHeight = 50;
                ItemsCount = 18;
            }


            // Adding pass in the same order as the count: animals, one row for all gatherers, the
            // separator, then products.
            for (int i = 0; i < Data.Animals.Count; i++)
            {
                if (Data.Animals[i].Count > 0)
                {
                    Grid.AddItem(new SellEntry(this, Data.Animals[i],AnimationManager));
                }
            }

            if (Stage.Gatherers.Count > 0)
            {
                // Passes the stage so this row can read and remove Stage.Gatherers.
                Grid.AddItem(new SellEntry(this, stage,AnimationManager));
            }

            // Grid.Items.Count > 0 here matches the ItemsCount > 0 test above, because the same
            // rows have been added by this point.
            if (Grid.Items.Count > 0)
            {
                for (int i = 0; i < Data.Products.Count; i++)
                {
                    if (Data.Products[i].Count > 0)
                    { Grid.AddItem(new SellEntry()); break; }
                }
            }

            for (int i = 0; i < Data.Products.Count; i++)
            {
                if (Data.Products[i].Count > 0)
                {
                    Grid.AddItem(new SellEntry(this, Data.Products[i],AnimationManager));
                }
            }

            Grid.UpdateRectangles();
        }

        public override void Activate(bool instancePreserved)
        {
            // Sprites and buttons are built only when the screen is created fresh; a preserved
            // instance keeps the ones it already has.
            if (!instancePreserved)
            {
                background = new Sprite(Textures.Selling.Wood);
                paper = new Sprite(Textures.Selling.Paper);
                shadow = new Sprite(Textures.Selling.Shadow, ImageOrigin.CenterLeft);
                sellbutton = new SpriteButton(Textures.Selling.SellButton1, Textures.Selling.SellButton2, AnimationManager, Script.Sell, BaseGame.Font5);
                sellbutton.Padding = new Margin(0, 0, 2, 0);
                cancelbutton = new SpriteButton(Textures.Selling.CancelButton1, Textures.Selling.CancelButton2, AnimationManager, Script.CancelSell, BaseGame.Font5);
                cancelbutton.Padding = new Margin(2, 0, 0, 0);
            }
        }

        /// <summary>
        /// Places the grid from the current layout, then overrides its position, row size and
        /// visible limit using the same row-count bands as the constructor; with 9 or fewer rows
        /// the grid is 600 wide and starts further right, otherwise it is 460 wide. The first band
        /// leaves ItemsCount unchanged.
        /// </summary>
        public override void Layout()
        {
            Grid.Layout(Layouts.Current.Selling);

            if (Grid.Items.Count <= 9)
            {
                ItemHeight = 100;
                Grid.Position = new Vector2( -500, -437);
                Grid.Size = new Point(600, 100);
                Grid.Limit = 9;
                Grid.UpdateRectangles();
            }
            else if (Grid.Items.Count <= 18)
            {
                ItemHeight = 100;
                ItemsCount = 9;
                Grid.Position = new Vector2(-640, -437);
                Grid.Size = new Point(460, 100);
                Grid.Limit = 9;
                Grid.UpdateRectangles();
            }
            else if (Grid.Items.Count <= 24)
            {
                ItemHeight = 75;
                ItemsCount = 12;
                Grid.Position = new Vector2(-640, -437);
                Grid.Size = new Point(460, 75);
                Grid.Limit = 12;
                Grid.UpdateRectangles();
            }
            else
            {
                ItemHeight = 50;
                ItemsCount = 18;
                Grid.Position = new Vector2(-640, -437);
                Grid.Size = new Point(460, 50);
                Grid.Limit = 18;
                Grid.UpdateRectangles();
            }



            // The Sold list is anchored to the right edge by an amount that depends on whether the
            // High or Low layout is active; any other layout keeps the position Sold.Layout set.
            Sold.Layout(Layouts.Current.Sold);
            if (Layouts.Current == Layouts.High)
            {
                Sold.Position = new Vector2(Rectangle.Right - 315, Sold.Position.Y);
            }
            else if(Layouts.Current == Layouts.Low)
            {
                Sold.Position = new Vector2(Rectangle.Right - 225, Sold.Position.Y);
            }

            // Paper sits at the right edge, the sell button is shifted left by both its own offset
            // and the paper width, and the cancel button by its own offset; both are raised from
            // the bottom by the layout's button height.
            paper.Position = new Vector2(Rectangle.Right - Layouts.Current.Paper, 0);
            sellbutton.Position = new Vector2(Rectangle.Right - Layouts.Current.SellButton-Layouts.Current.Paper, Rectangle.Bottom - Layouts.Current.Button);
            cancelbutton.Position = new Vector2(Rectangle.Right - Layouts.Current.CancelButton, Rectangle.Bottom - Layouts.Current.Button);
        }

        public override void Unload()
        {
        }

        /// <summary>
        /// Rebuilds the Sold list every frame instead of tracking changes, so a new Sold count on
        /// any row, whether from its buttons or from a SoldEntry cancel, appears on the next
        /// Update. The Empty test keeps out the separator, which has no SoldItem.
        /// </summary>
        public override void Update()
        {
            Grid.Update();
            sellbutton.Update();
            cancelbutton.Update();

            Sold.Items.Clear();
            Sum = 0;

            foreach (var item in Grid.Items)
            {
                if (!item.Empty)
                {
                    if (item.Sold > 0) 
                    {
                        Sold.AddItem(item.SoldItem);
                        // Example: a hedgehog row with Sold 3 at Price 250 adds 750.
                        Sum += item.Sold * item.Price;
                    }
                }
            }
            Sold.Update();

            // Called after the Sold list and Sum are rebuilt, so it sees this frame's values.
            SellingTutorial.Check(this);
        }

        /// <summary>
        /// Space and Escape are edge-triggered against the previous keyboard state and close the
        /// screen like cancel, but without a sound and without selling.
        /// </summary>
        public override void HandleInput()
        {
            if (BaseGame.KeyboardState.IsKeyDown(Keys.Space) && BaseGame.PreviousKeyboard.IsKeyUp(Keys.Space))
            {
                ScreenManager.RemoveScreen(this);
            }
            if (BaseGame.KeyboardState.IsKeyDown(Keys.Escape) && BaseGame.PreviousKeyboard.IsKeyUp(Keys.Escape))
            {
                ScreenManager.RemoveScreen(this);
            }

            // Counted before Grid.HandleInput, so rows deciding on clicks this frame see only the
            // rows marked before it; a row first marked this frame is not yet included.
            totalsold = 0;

            foreach (var item in Grid.Items)
            {
                if (!item.Empty)
                {
                    if (item.Sold > 0)
                    totalsold++;
                }
            }

            // Grid rows handle their clicks before Sold entries do, so a row button and a cancel X
            // in the same frame are applied in that order.
            Grid.HandleInput();
            Sold.HandleInput();
            sellbutton.HandleInput();
            cancelbutton.HandleInput();

            // Sell commits every marked row and closes the screen; Sell does nothing for rows with
            // Sold 0, so calling it on all non-empty rows is enough. Cancel only closes, which
            // leaves money and stock unchanged because pending counts live only in the entries.
            if (sellbutton.Click)
            {
                foreach (var item in Grid.Items)
                {
                    if (!item.Empty)
                        item.Sell();
                }
                Sounds.Cash.Play();
                ScreenManager.RemoveScreen(this);
            }
            else if (cancelbutton.Click)
            {
                Sounds.Button.Play();
                ScreenManager.RemoveScreen(this);
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // Wood is tiled over the screen width minus twice the paper width, leaving the right
            // strip to the paper sprite.
            background.DrawRepeated(spriteBatch, new Rectangle(Rectangle.Rectangle.Left, Rectangle.Rectangle.Top,Rectangle.Rectangle.Width-Layouts.Current.Paper*2, Rectangle.Rectangle.Height));
            paper.Draw(spriteBatch);

            // Stripe bands start 75 pixels below the top and alternate between 10% and 20% black;
            // 12 bands of 75 cover the span from 75 to 975.
            for(int i=0;i<ItemsCount;i++)
            {

                Rectangle layer = new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y +75 + i *ItemHeight, Rectangle.Rectangle.Width -Layouts.Current.Paper*2, ItemHeight);
                
                if (i % 2 == 0)
                {
                    spriteBatch.Draw(BaseGame.Blank, layer, new Color(0.0f,0.0f,0.0f,0.1f));
                }
                else
                {
                    spriteBatch.Draw(BaseGame.Blank, layer, new Color(0.0f, 0.0f, 0.0f,0.2f));
                }
            }

            Grid.Draw(spriteBatch);
            Sold.Draw(spriteBatch);

            // A divider and the Sum total are shown while anything is marked; otherwise the No
            // Items hint is shown.
            if (Sum>0)
            {
                Sprite.Draw(spriteBatch, new TextureEntry(BaseGame.Blank), new Rectangle(Rectangle.Rectangle.Right - 250, Rectangle.Rectangle.Bottom - 180, 230, 3), new Color(0.1f, 0.1f, 0.1f, 0.8f));
                Text.Draw(spriteBatch, BaseGame.Font2, Script.Sum+" = " + Sum.ToString(), new Vector2(Rectangle.Rectangle.Right - 25, Rectangle.Rectangle.Bottom -170), new Color(0.1f, 0.1f, 0.1f, 0.8f), 1, ImageOrigin.BottomRight);

            }
            else
            {
                Text.Draw(spriteBatch, BaseGame.Font2, "No Items", new Vector2(Rectangle.Rectangle.Right - 100, Rectangle.Rectangle.Center.Y-85), new Color(0.1f, 0.1f, 0.1f, 0.8f), 1, ImageOrigin.CenterRight);

            }
            
            

            sellbutton.Draw(spriteBatch);
            cancelbutton.Draw(spriteBatch);

            // Shadow is drawn after the buttons, over a strip twice the paper width wide and 100
            // high just above them.
            shadow.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.Right-Layouts.Current.Paper*2, Rectangle.Rectangle.Bottom-Layouts.Current.Button*2-99, Layouts.Current.Paper*2, 100));

            Sprite.Draw(spriteBatch, Textures.Products.Money, new Vector2(0, Rectangle.Top), Color.White, ImageOrigin.BottomRight, 0.5f);
            Text.Draw(spriteBatch, BaseGame.Font3, Data.Money.Count.ToString(), new Vector2(0, Rectangle.Top), Color.Gold, 1, ImageOrigin.TopCenter);

            // Shown when the constructor found nothing to sell.
            if (Grid.Items.Count == 0)
                Text.Draw(spriteBatch, BaseGame.Font4, "Empty", Rectangle.Center, Color.White);

            spriteBatch.End();
        }
    }

    /// <summary>
    /// One row of the selling grid: a product, an animal, all gatherers as a single hedgehog row,
    /// or an empty separator with no buttons or texts from the parameterless constructor. Sold
    /// holds the pending quantity, and Sell applies it.
    /// </summary>
    public class SellEntry : LayoutBoxListed
    {

        public SpriteButton ButtonOne, ButtonAll;
        /// <summary>
        /// Stock counter for product and animal rows; it is null for the hedgehog and separator
        /// rows, so every use sits behind an Empty or Hedgehog check.
        /// </summary>
        Counted Item;
        public Text NameText;
        public Sprite Sprite;
        public Text PriceText;
        public string Name;
        public int Price;
        /// <summary>
        /// Pending quantity, kept by HandleInput between 0 and the available count and mirrored
        /// into SoldItem.Sold.
        /// </summary>
        public int Sold;
        public SoldEntry SoldItem;
        public bool Empty;
        public bool Hedgehog;
        public bool Animal;
        /// <summary>
        /// Set only when the product is Data.Egg; Draw then uses fixed icon sizes.
        /// </summary>
        public bool Egg;
        Stage Stage;
        Selling Selling;

        /// <summary>
        /// Separator row: Empty makes Update, HandleInput and Draw skip it, and Selling skips it
        /// when summing and selling.
        /// </summary>
        public SellEntry()
        {
            Empty = true;
            Active = true;
            InView = true;
        }

        /// <summary>
        /// Texts and buttons are placed by rules relative to the row; the name starts
        /// ItemHeight/460 of the row width in, which on a 460-wide row of height 100 is about
        /// 0.217, just right of the square icon whose side equals the row height.
        /// </summary>
        public SellEntry(Selling selling,ProductEntry product, AnimationManager animationmanager)
        {
            Selling = selling;
            ButtonOne = new SpriteButton(Textures.Selling.SellOneButton1, Textures.Selling.SellOneButton2, animationmanager, 1, 1, "1", BaseGame.Font5);
            ButtonOne.Padding = new Margin(14, 14, 14, 14);
            ButtonAll = new SpriteButton(Textures.Selling.SellAllButton1, Textures.Selling.SellAllButton2, animationmanager, 1, 1, Script.All, BaseGame.Font5);
            ButtonAll.Padding = new Margin(28, 15, 28, 15);
            Item = product;
            if (product == Data.Egg)
                Egg = true;
            NameText = new Text(BaseGame.Font3, product.Name,ImageOrigin.BottomLeft);
            NameText.Scale = 0.7f;
            PriceText = new Text(BaseGame.Font3, product.Price.ToString(),ImageOrigin.CenterLeft);
            PriceText.Color = CyraRen.ToColor("EDCE66");
            PriceText.Scale = 0.7f;
            Name = product.Name;
            Price = product.Price;
            Sprite = new Sprite(product.Texture, animationmanager);
            SoldItem = new SoldEntry(this, product, animationmanager);
            Active = true;
            InView = true;

            AddItem(new TextPositionRuleListed(NameText, (float)Selling.ItemHeight/460, 0, ImageOrigin.BottomLeft, 0.8f));
            AddItem(new TextPositionRuleListed(PriceText, -0.34782608695f, 0, ImageOrigin.CenterRight, 0.8f));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonOne, -130, -25, ImageOrigin.CenterRight,1));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonAll, -50, -25, ImageOrigin.CenterRight, 1));

        }

        /// <summary>
        /// Animal price is half the first condition's count, rounded down by integer division: a
        /// count of 7 gives 3.
        /// </summary>
        public SellEntry(Selling selling, AnimalEntry animal,AnimationManager animationmanager)
        {
            Selling = selling;
            ButtonOne = new SpriteButton(Textures.Selling.SellOneButton1, Textures.Selling.SellOneButton2, animationmanager, 1, 1, "1", BaseGame.Font5);
            ButtonOne.Padding = new Margin(14, 14, 14, 14);
            ButtonAll = new SpriteButton(Textures.Selling.SellAllButton1, Textures.Selling.SellAllButton2, animationmanager, 1, 1, Script.All, BaseGame.Font5);
            ButtonAll.Padding = new Margin(28, 15, 28, 15);
            Item = animal;
            NameText = new Text(BaseGame.Font3, animal.Name,ImageOrigin.BottomLeft);
            NameText.Scale = 0.7f;
            PriceText = new Text(BaseGame.Font3, (animal.Conditions.Items[0].Count/2).ToString(),ImageOrigin.CenterLeft);
            PriceText.Color = CyraRen.ToColor("EDCE66");
            PriceText.Scale = 0.7f;
            Name = animal.Name;
            Price = animal.Conditions.Items[0].Count / 2;
            Sprite = new Sprite(animal.Textures[3], animationmanager);
            SoldItem = new SoldEntry(this, animal, animationmanager);
            Active = true;
            InView = true;
            AddItem(new TextPositionRuleListed(NameText, (float)Selling.ItemHeight / 460, 0, ImageOrigin.BottomLeft, 0.8f));
            AddItem(new TextPositionRuleListed(PriceText, -0.34782608695f, 0, ImageOrigin.CenterRight, 0.8f));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonOne, -130, -25, ImageOrigin.CenterRight, 1));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonAll, -50, -25, ImageOrigin.CenterRight, 1));
            Animal = true;
        }

        /// <summary>
        /// Stands for every gatherer on the stage at a fixed price of 250 and reads its stock from
        /// Stage.Gatherers.Count instead of Item.
        /// </summary>
        public SellEntry(Selling selling, Stage stage,AnimationManager animationmanager)
        {
            Selling = selling;
            Stage = stage;

            ButtonOne = new SpriteButton(Textures.Selling.SellOneButton1, Textures.Selling.SellOneButton2, animationmanager, 1, 1, "1", BaseGame.Font5);
            ButtonOne.Padding = new Margin(14, 14, 14, 14);
            ButtonAll = new SpriteButton(Textures.Selling.SellAllButton1, Textures.Selling.SellAllButton2, animationmanager, 1, 1, Script.All, BaseGame.Font5);
            ButtonAll.Padding = new Margin(28, 15, 28, 15);
            Hedgehog = true;
            NameText = new Text(BaseGame.Font3, Script.Hedgehog, ImageOrigin.BottomLeft);
            NameText.Scale = 0.7f;
            PriceText = new Text(BaseGame.Font3, "250", ImageOrigin.CenterLeft);
            PriceText.Color = CyraRen.ToColor("EDCE66");
            PriceText.Scale = 0.7f;
            Name = Script.Hedgehog;
            Price = 250;
            Sprite = new Sprite(Textures.Animals.Hedgehog[3], animationmanager);
            SoldItem = new SoldEntry(this, animationmanager);
            Active = true;
            InView = true;
            AddItem(new TextPositionRuleListed(NameText, (float)Selling.ItemHeight / 460, 0, ImageOrigin.BottomLeft, 0.8f));
            AddItem(new TextPositionRuleListed(PriceText, -0.34782608695f, 0, ImageOrigin.CenterRight, 0.8f));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonOne, -130, -25, ImageOrigin.CenterRight, 1));
            AddItem(new TextPositionRuleAbsoluteListed(ButtonAll, -50, -25, ImageOrigin.CenterRight, 1));
        }

        /// <summary>
        /// Replaces the name text each frame with the remaining quantity: Count 5 with Sold 2 shows
        /// " x 3".
        /// </summary>
        public override void Update()
        {
            if (!Empty)
            {
                ButtonOne.Update();
                ButtonAll.Update();
                if (Hedgehog)
                {
                    NameText.SetText(" x " + (Stage.Gatherers.Count -Sold));
                }
                else
                NameText.SetText(" x " + (Item.Count - Sold));
            }
        }

        /// <summary>
        /// One adds a single unit and All jumps straight to the full count; both clamp Sold to what
        /// is available and play a click even when already at the limit.
        /// </summary>
        public override void HandleInput()
        {
            if (!Empty)
            {
                ButtonOne.HandleInput();
                ButtonAll.HandleInput();
                // Hedgehog clicks are not checked against Selling.totalsold, unlike the other
                // rows.
                if (Hedgehog)
                {
                    if (ButtonOne.Click)
                    {
                        if (Stage.Gatherers.Count > 0)
                        {
                            Sold++;
                            if (Sold > Stage.Gatherers.Count)
                                Sold = Stage.Gatherers.Count;
                            SoldItem.Sold = Sold;
                            Sounds.Button.Play();
                        }
                    }
                    else if (ButtonAll.Click)
                    {
                        if (Stage.Gatherers.Count > 0)
                        {
                            Sold += Stage.Gatherers.Count;
                            if (Sold > Stage.Gatherers.Count)
                                Sold = Stage.Gatherers.Count;
                            SoldItem.Sold = Sold;
                            Sounds.Button.Play();
                        }
                    }
                    
                }
                else if (ButtonOne.Click)
                {
                    if (Item.Count > 0)
                    {
                        // A row already marked can always grow, but a new row is accepted only
                        // while fewer than 15 rows are marked; with 15 marked, clicking a 16th
                        // does nothing.
                        if (Sold > 0 || Selling.totalsold < 15)
                        {
                            Sold++;
                            if (Sold > Item.Count)
                                Sold = Item.Count;
                            SoldItem.Sold = Sold;
                            Sounds.Button.Play();
                        }
                    }
                }
                else if (ButtonAll.Click)
                {
                    if (Item.Count > 0)
                    {
                        if (Sold > 0 || Selling.totalsold < 15)
                        {
                            // Adding the whole count and then clamping sets Sold to Item.Count:
                            // Sold 2 of 5 becomes 7, clamped to 5.
                            Sold += Item.Count;
                            if (Sold > Item.Count)
                                Sold = Item.Count;
                            SoldItem.Sold = Sold;
                            Sounds.Button.Play();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the pending sale by adding Sold * Price to money, so 3 hedgehogs at 250 add 750,
        /// then removing that many gatherers from the front of the list or subtracting from the
        /// item count. Sold is not reset here, so a second call would apply the sale again; Selling
        /// closes right after calling it.
        /// </summary>
        public void Sell()
        {
            if (Sold > 0)
            {
                Data.Money.Count += Sold*Price;
                if (Hedgehog)
                {
                    for (int i = 0; i < Sold; i++)
                    {
                        Stage.Gatherers.RemoveAt(0);
                    }
                }
                else Item.Count -= Sold;
                
            }
        }

        /// <summary>
        /// Icon is a square whose side is the row height, drawn proportionally for animals and the
        /// hedgehog.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {

            if (!Empty)
            {
                if (Animal || Hedgehog)
                    Sprite.DrawInRectangleProportional(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Height, Rectangle.Rectangle.Height));
                else if (Egg)
                {
                    // Eggs use fixed sizes centred in that square: height 100 gives an 80-pixel
                    // icon offset by 10, height 75 gives 65 offset by 5, and height 50 gives a
                    // 50-pixel icon at the corner.
                    if (Rectangle.Rectangle.Height > 75)
                        Sprite.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.X + (Rectangle.Rectangle.Height - 80) / 2, Rectangle.Rectangle.Y + (Rectangle.Rectangle.Height - 80) / 2, 80, 80));
                    else if (Rectangle.Rectangle.Height > 50)
                        Sprite.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.X + (Rectangle.Rectangle.Height - 65) / 2, Rectangle.Rectangle.Y + (Rectangle.Rectangle.Height - 65) / 2, 65, 65));
                    else
                        Sprite.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, 50, 50));
                }
                else
                    Sprite.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Height, Rectangle.Rectangle.Height));

                // Name is greyed once the whole stock is marked for sale.
                if (Hedgehog)
                {
                    if (Stage.Gatherers.Count == Sold)
                    {
                        NameText.DrawColored(spriteBatch, Color.Gray);
                    }
                    else
                        NameText.DrawColored(spriteBatch, Color.White);
                }
                else if (Item.Count == Sold)
                {
                    NameText.DrawColored(spriteBatch, Color.Gray);
                }
                else
                    NameText.DrawColored(spriteBatch, Color.White);

                PriceText.Draw(spriteBatch);
                ButtonOne.Draw(spriteBatch);
                ButtonAll.Draw(spriteBatch);
            }
        }

    }

    /// <summary>
    /// Summary line in the Sold list for one SellEntry, implementing Listed directly with no-op
    /// selection and focus members. Its Sold is written by the owning SellEntry, and its cancel X
    /// writes back to that entry.
    /// </summary>
    public class SoldEntry : Listed
    {

        public TextButton ButtonCancel;
        public Sprite Sprite;
        public bool Active { get; set; }
        public bool InView { get; set; }
        public RectangleF Rectangle { get; set; }
        public float Scale { get; set; }
        public float Opacity { get; set; }
        public int Index { get; set; }
        Counted Item;
        string Name;
        int Price;
        public int Sold;
        public SellEntry SellEntry;
        bool Empty;
        public bool Hedgehog;
        public bool Animal;

        public void Select() { }
        public void DeSelect() { }
        public void Focus() { }
        public void DeFocus() { }
        public bool Hidden { get; set; }
        public bool Focused { get; set; }
        public bool Selected { get; set; }

        public SoldEntry()
        {
            Empty = true;
        }

        public SoldEntry(SellEntry sellentry, ProductEntry product, AnimationManager animationmanager)
        {
            SellEntry = sellentry;
            Item = product;
            Name = product.Name;
            Price = product.Price;
            Sprite = new Sprite(product.Texture);
            Active = true;
            InView = true;

            ButtonCancel = new TextButton(BaseGame.Font2, animationmanager, 1.2f, "X", ImageOrigin.CenterRight);
            ButtonCancel.SetColor(new Color(0.1f, 0.1f, 0.1f, 0.8f));
        }

        public SoldEntry(SellEntry sellentry, AnimalEntry animal, AnimationManager animationmanager)
        {
            SellEntry = sellentry;
            Item = animal;
            Name = animal.Name;
            // Same half-of-first-condition price as SellEntry, so line totals agree with Sum.
            Price = animal.Conditions.Items[0].Count / 2;
            Sprite = new Sprite(animal.Textures[3]);
            Active = true;
            InView = true;

            ButtonCancel = new TextButton(BaseGame.Font2, animationmanager, 1.2f, "X", ImageOrigin.CenterRight);
            ButtonCancel.SetColor(new Color(0.1f, 0.1f, 0.1f, 0.8f));
            Animal = true;
        }

        public SoldEntry(SellEntry sellentry, AnimationManager animationmanager)
        {
            SellEntry = sellentry;
            Hedgehog = true;
            Name = Script.Hedgehog;
            Price = 250;
            Sprite = new Sprite(Textures.Animals.Hedgehog[3]);
            Active = true;
            InView = true;

            ButtonCancel = new TextButton(BaseGame.Font2, animationmanager, 1.2f, "X", ImageOrigin.CenterRight);
            ButtonCancel.SetColor(new Color(0.1f, 0.1f, 0.1f, 0.8f));
        }

        /// <summary>
        /// Keeps the cancel X on the bottom-right corner of the entry's current rectangle and marks
        /// the entry inactive while nothing is pending.
        /// </summary>
        public void Update()
        {
            if (!Empty)
            {
                
                ButtonCancel.SetPosition(new Vector2(Rectangle.Right, Rectangle.Bottom));
                ButtonCancel.Update();
                if (Sold > 0)
                {
                    Active = true;
                }
                else
                {
                    Active = false;
                }
            }
        }

        /// <summary>
        /// The X zeroes both this entry and its SellEntry; Selling drops the line from the Sold
        /// list on its next Update, which also recomputes Sum.
        /// </summary>
        public void HandleInput()
        {
            ButtonCancel.HandleInput();
            if (ButtonCancel.Click)
            {
                Sold = 0;
                SellEntry.Sold = 0;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (!Empty)
            {
                if (Animal || Hedgehog)
                    Sprite.DrawInRectangleProportional(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Height, Rectangle.Rectangle.Height));
                else Sprite.DrawInRectangle(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Height, Rectangle.Rectangle.Height));
                // Shows name, count and line total: Price 250 with Sold 3 reads " x 3 = 750" after
                // the name.
                Text.Draw(spriteBatch, BaseGame.Font2, Name + " x " + Sold + " = " + (Price * Sold), new Vector2(Rectangle.X + Rectangle.Height, Rectangle.Bottom), new Color(0.1f, 0.1f, 0.1f, 0.8f), 0.6f,ImageOrigin.BottomLeft);
                ButtonCancel.Draw(spriteBatch);
            }
        }


    }

}
