/*
 * Builds the stage's building slots. An empty tile opens the tools screen when clicked, and
 * production and storage buildings each take their current entry from a level table through the
 * generic leveled box. In a production building, a click calls Work, which pays one recipe per
 * level while stock allows and flies the spent items over from a storage building. Update then
 * counts frames to ProductionTime and calls Produce, which releases the finished products into
 * Stage.Products. Both building kinds share the same upgrade payment, confirm-before-delete flow
 * and hover tooltips drawn through the Tooltiped interface.
 */
using System;
using Microsoft.Xna.Framework;
using SymeMex;
using Microsoft.Xna.Framework.Graphics;

namespace DalbeNix
{
    /// <summary>
    /// A free building slot that shows only a base picture and opens the building tools when its
    /// lower part is clicked.
    /// </summary>
    public class EmptyFactoryTile : LayoutBoxListed
    {
        public Sprite sprite;
        Stage Stage;
        public EmptyFactoryTile(Stage stage)
        {
            this.Stage = stage;
            // The sprite is anchored at its bottom centre, matching Draw, which places it at the
            // box's bottom centre.
            sprite = new Sprite(Textures.Factories.FactoryBase, ImageOrigin.South);
        }
        public override void Update()
        {
            // Resets the tint every frame, so any colour set elsewhere lasts one frame at most.
            sprite.Color = Color.White;
        }
        public override void HandleInput()
        {
            // Ignores the mouse while something else has captured it.
            if (!SymeMex.BaseGame.MouseCaptured)
            {
                if (Rectangle.Contains(SymeMex.BaseGame.MousePosition))
                {
                    // The click area is the box without its top 60 pixels. For a box at y 100 with
                    // height 200, clicks count only from y 160 to 300.
                    var clickrect = new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y + 60, Rectangle.Rectangle.Width, Rectangle.Rectangle.Height - 60);
                    if (SymeMex.BaseGame.LeftClick && clickrect.Contains(SymeMex.BaseGame.MousePoint))
                    {
                        // The tools screen is added to the screen manager before it is opened.
                        SymeMex.BaseGame.ScreenManager.AddScreen(Stage.Tools);
                        Stage.Tools.Open();
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            sprite.DrawInPosition(spriteBatch, new Vector2(Rectangle.Center.X, Rectangle.Bottom));
        }
    }
    /// <summary>
    /// A layout box that follows one level of a shared Leveled&lt;T&gt; table. Level n uses
    /// Levels[n - 1], and Upgradeable stays true while the level is below CustomMaxLevel.
    /// </summary>
    public class LeveledExternalLayoutBoxListed<T> : LayoutBoxListed
    {
        public T Current;
        public int CurrentLevel;
        public bool Upgradeable;
        public Leveled<T> Leveled;
        /// <summary>
        /// Starts from the table's own current level and entry. A positive level then overrides
        /// them, while 0 or less keeps the table's values.
        /// </summary>
        public LeveledExternalLayoutBoxListed(Leveled<T> leveled, int level)
        {
            Leveled = leveled;
            CurrentLevel = leveled.CurrentLevel;
            Current = leveled.Current;
            Upgradeable = leveled.Upgradeable;
            if (level > 0)
            {
                SetLevel(level);
            }
            CheckUpgradeable();
        }
        public LeveledExternalLayoutBoxListed(Leveled<T> leveled) : this(leveled, -1)
        {
        }
        /// <summary>
        /// Leaves Leveled unset, so Upgrade, SetLevel, NextLevel and CheckUpgradeable need it
        /// assigned before use.
        /// </summary>
        public LeveledExternalLayoutBoxListed()
        {
        }
        public void Upgrade()
        {
            if(Upgradeable == true)
            {
                SetLevel(CurrentLevel + 1);
            }
        }
        /// <summary>
        /// Levels are counted from 1. SetLevel(2) selects Levels[1] and then recomputes
        /// Upgradeable.
        /// </summary>
        public void SetLevel(int level)
        {
            CurrentLevel = level;
            Current = Leveled.Levels[level - 1];
            CheckUpgradeable();
        }
        /// <summary>
        /// Because levels are 1-based, Levels[CurrentLevel] is the entry for the level above. At
        /// level 2 it returns Levels[2], the level 3 entry, which is why callers check Upgradeable
        /// first.
        /// </summary>
        public T NextLevel()
        {
            return Leveled.Levels[CurrentLevel];
        }
        public void CheckUpgradeable()
        {
            // With CustomMaxLevel 3, levels 1 and 2 can upgrade and level 3 cannot.
            if (CurrentLevel < Leveled.CustomMaxLevel)
            {
                Upgradeable = true;
            }
            else
            {
                Upgradeable = false;
            }
        }
    }
    public class Factory : LeveledExternalLayoutBoxListed<FactoryEntry>, Tooltiped
    {
        public Stage Stage;
        public bool Working;
        /// <summary>
        /// Counts Update calls while Working; a run ends when it reaches ProductionTime.
        /// </summary>
        int Counter;
        public FactoryType Entry;
        SpriteButton upgradebutton;
        SpriteButton deletebutton;
        public MultipleSprite Sprites = new MultipleSprite(2);
        Sprite Badge = new Sprite(Textures.Stage.Level);
        /// <summary>
        /// Number of recipes paid for in the current run. Produce multiplies the output by it.
        /// </summary>
        int batchCount;
        Color gold = CyraRen.ToColor("EDCE66");
        public Factory(FactoryType entry, Stage stage, int level) : base(entry, level)
        {
            Stage = stage;
            Entry = entry;
            upgradebutton = new SpriteButton(Textures.Factories.UpgradeButton1, Textures.Factories.UpgradeButton2, Stage.AnimationManager);
            upgradebutton.Padding = new Margin(25, 15);
            deletebutton = new SpriteButton(Textures.Factories.DeleteButton1, Textures.Factories.DeleteButton2, Stage.AnimationManager, "X");
            deletebutton.Padding = new Margin(7, 15);

            // Replaces the two-slot sprite made by the field initializer with one tied to the
            // stage's animation manager.
            Sprites = new MultipleSprite(2, Stage.AnimationManager);
            Sprites.Position = new Vector2(Rectangle.Center.X, Rectangle.Bottom);
            Load(Current);
            upgradebutton.Update();
            // After one Update each, the buttons are moved far outside the view. Their visible
            // place comes from the position rules added below.
            upgradebutton.Position = new Vector2(100000, 100000);
            deletebutton.Update();
            deletebutton.Position = new Vector2(100000, 100000);

            AddItem(new PositionRuleListed(Badge, 0.125f, 0.11111111f, ImageOrigin.North));

            AddItem(new TextPositionRuleListed(upgradebutton, -0.09375f, -0.05555555555555555555555555555556f, ImageOrigin.South));
            AddItem(new TextPositionRuleListed(deletebutton, -0.15625f, -0.05555555555555555555555555555556f, ImageOrigin.Southeast));
        }
        public Factory(FactoryType entry, Stage stage) : this(entry, stage, 1) { }
        /// <summary>
        /// Slot 0 holds the still picture and slot 1 the working one. The still picture is shown.
        /// </summary>
        public void Load(FactoryEntry entry)
        {
            Sprites.Sprites[0] = new Sprite(entry.TextureStill, ImageOrigin.South);
            Sprites.Sprites[1] = new Sprite(entry.Texture, ImageOrigin.South);
            Sprites.SetSprite(0);
        }
        public void Change()
        {

        }
        public override void Update()
        {
            Sprites.Update();
            // Keeps the building white unless a colour animation, such as the upgrade or delete
            // flash, is running.
            if(Sprites.Coloring == false)
            {
                Sprites.Color = Color.White;
            }
            upgradebutton.Update();
            deletebutton.Update();
            if (Working == true)
            {
                // The run length is counted in frames. With ProductionTime 120, Produce runs on
                // the 120th Update after Work started.
                Counter++;
                if (Counter >= Current.ProductionTime)
                {
                    Counter = 0;
                    Working = false;
                    // The still picture is restored before Produce uses batchCount, and batchCount
                    // is cleared afterwards.
                    Sprites.CurrentSprite = Sprites.Sprites[0];
                    Produce();
                    batchCount = 0;
                }
            }
        }
        public override void HandleInput()
        {
            upgradebutton.HandleInput();
            // A click on the upgrade button counts only while another level is available.
            if (Upgradeable == true && upgradebutton.Click == true)
            {
                UpgradeFactory();
            }
            deletebutton.HandleInput();
            if (deletebutton.Click == true)
            {
                // Tints the building while the confirm screen asks about deleting it. The action
                // receives this box's Index.
                Sprites.Color = Color.LightCoral;
                SymeMex.BaseGame.ScreenManager.AddScreen(new ConfirmScreen("Delete " + Entry.Current.Name + " Tool?", new DeleteFactoryAction(Stage, Index)));
            }
            if (!SymeMex.BaseGame.MouseCaptured)
            {
                if (Rectangle.Contains(SymeMex.BaseGame.MousePosition))
                {
                    if (SymeMex.BaseGame.LeftClick == true)
                    {
                        // Clicks during a run are ignored, so a run cannot be restarted before it
                        // ends.
                        if (Working == false)
                        {
                            Work();
                        }
                    }
                    else
                    {
                        // Hovering without a click shows the producer tooltip. For a 120x60
                        // producer in the high layout, the box is 192x132 with its top edge 132
                        // above the building.
                        if (Stage.Tooltip.Active == false)
                        {
                            if (Layouts.Current == Layouts.High)
                            {
                                Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (Current.Producer.FullHeight + 72), Current.Producer.FullWidth + 72, Current.Producer.FullHeight + 72));
                            }
                            else
                            {
                                Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (Current.Producer.FullHeight + 54), Current.Producer.FullWidth + 54, Current.Producer.FullHeight + 54));
                            }
                        }
                    }
                }
            }
        }
        public void Work()
        {
            if (Working == false)
            {
                batchCount = 0;
                // Each level allows one more recipe per run. At level 3 with stock for two
                // recipes, two are paid and the third pass shows the tooltip instead.
                for (int i = 0; i < CurrentLevel; i++)
                {
                    // Check comes before Pay, so a recipe is taken only when all of its items are
                    // in stock.
                    if (Current.ProductsNeeded.Check() == true)
                    {
                        Working = true;
                        Sprites.SetSprite(1);
                        foreach (var item in Current.ProductsNeeded.Items)
                        {
                            for (int x = 0; x < item.Count; x++)
                            {
                                // One flying sprite is made for every needed unit. A recipe
                                // needing 2 wood and 1 stone launches three.
                                var sprite = new Sprite(item.Item.Texture, Stage.AnimationManager, ImageOrigin.Center, true);
                                // The sprites start near the first storage building in the stage's
                                // list, spread up to 50 around its centre. Without a storage
                                // building they keep their default position.
                                foreach (var factory in Stage.Factories.Items)
                                {
                                    if(factory is Storage)
                                    {
                                        var storage = (Storage)factory;
                                        sprite.RandomizePosition(storage.Rectangle.Center, 50);
                                        break;
                                    }
                                }
                                // They move to this building's centre and fade out, and
                                // EndAnimation removes them afterwards.
                                sprite.AnimateTo(Rectangle.Center, Color.White, 0.4f, 1f);
                                sprite.AddColor(Color.TransparentWhite, 1f);
                                Stage.AnimationManager.AddAnimation(new EndAnimation(sprite, 2));
                            }
                        }
                        Current.ProductsNeeded.Pay();
                        batchCount++;
                        // The work sound plays once per paid recipe.
                        Sounds.Work.Play();
                    }
                    else
                    {
                        if (Stage.Tooltip.Active == false)
                        {
                            if (Layouts.Current == Layouts.High)
                            {
                                Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (Current.Producer.FullHeight + 72), Current.Producer.FullWidth + 72, Current.Producer.FullHeight + 72));
                            }
                            else
                            {
                                Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (Current.Producer.FullHeight + 54), Current.Producer.FullWidth + 54, Current.Producer.FullHeight + 54));
                            }
                        }
                    }
                }
            }
        }
        public void UpgradeFactory()
        {
            if (Upgradeable == true)
            {
                // The price is the next level's Conditions. It is paid before Upgrade moves
                // CurrentLevel up.
                if (NextLevel().Conditions.Check() == true)
                {
                    NextLevel().Conditions.Pay();
                    Upgrade();
                    // The new level's pictures replace the old ones; a working factory keeps
                    // showing its working picture.
                    Load(Current);
                    // Load shows the still picture, so a running factory is switched back to the
                    // working one.
                    if (Working) Sprites.SetSprite(1);
                    Sprites.Colors.Clear();
                    // The building flashes light blue and then returns to white.
                    Sprites.ColorTo(Color.LightBlue, 0.3f);
                    Sprites.AddColor(Color.White, 0.3f);
                    Sounds.Upgrade.Play();
                }
                else
                {
                    // When the price cannot be paid, the money icon and figure flash red and
                    // return to gold, and the button text flashes red.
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
        public void Produce()
        {
            // Output is batches times each product's count. Two batches of a recipe giving one A
            // and two B add six Product objects to Stage.Products.
            for (int i = 0; i < batchCount; i++)
            {
                foreach (var item in Current.Products.Items)
                {
                    for (int x = 0; x < item.Count; x++)
                    {
                        var product = new Product(Stage.AnimationManager, item.Item);
                        // Each product starts invisible at the building's centre and then rises
                        // about 110 pixels. It lands at a point spread up to 50 around that spot
                        // and fades in.
                        product.Sprite.Set(new Vector2(Rectangle.Center.X, Rectangle.Center.Y), Color.TransparentWhite, 0.4f);
                        Stage.Products.Add(product);
                        product.Sprite.AnimateTo(Vectors.Randomize(new Vector2(Rectangle.Center.X, Rectangle.Center.Y - 110), 50), Color.White, 1f, 1f);
                    }
                }
            }
            batchCount = 0;
            Sprites.SetSprite(0);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            Sprites.DrawInPosition(spriteBatch, new Vector2(Rectangle.Center.X,Rectangle.Bottom));
            if (Upgradeable == true)
            {
                // The button label is the count of the next level's first condition, its upgrade
                // price.
                upgradebutton.Content.SetText(NextLevel().Conditions.Items[0].Count.ToString());
                upgradebutton.Draw(spriteBatch);
            }
            deletebutton.Draw(spriteBatch);
            Badge.Draw(spriteBatch);
            // The level number is written over the badge at the badge's position.
            Text.Draw(spriteBatch, SymeMex.BaseGame.Font, CurrentLevel.ToString(), Badge.Position, Color.White);
        }
        public void Draw(SpriteBatch spriteBatch, FadeEffect FadeEffect)
        {
            // Finds the source rectangle of the next animation frame, wrapping to frame 0 after
            // the last one. This lets the effect blend between the two frames.
            var currentRect = Sprites.currentrect.Rectangle;
            Rectangle nextRect;
            if (Sprites.currentframe < Sprites.CurrentAnimation.Frames.Length - 1)
            {
                nextRect = Sprites.Entry.PosesRectangles[Sprites.CurrentAnimation.Frames[Sprites.currentframe + 1]].Rectangle;
            }
            else
            {
                nextRect = Sprites.Entry.PosesRectangles[Sprites.CurrentAnimation.Frames[0]].Rectangle;
            }
            // The offset between the frames is expressed as a fraction of the texture. A next
            // frame 64 pixels to the right in a 256-wide texture gives xfade 0.25.
            float xfade = ((float)nextRect.X - (float)currentRect.X) / Sprites.CurrentSprite.Entry.Texture.Width;
            float yfade = ((float)nextRect.Y - (float)currentRect.Y) / Sprites.CurrentSprite.Entry.Texture.Height;
            FadeEffect.SetAll(Sprites.frameblend, xfade, yfade);
            Sprites.Draw(spriteBatch);
            // Clears the effect's values after drawing, so later draws are not blended.
            FadeEffect.SetAll(0, 0, 0);

            if (Upgradeable == true)
            {
                upgradebutton.Content.SetText(NextLevel().Conditions.Items[0].Count.ToString());
                upgradebutton.Draw(spriteBatch);
            }
            // Here the badge and level text sit at a fixed 20-pixel offset from the box corner
            // instead of at the layout badge.
            Sprite.Draw(spriteBatch, Textures.Stage.Level, new Vector2(Rectangle.X + 20, Rectangle.Y + 20), Color.White);
            Text.Draw(spriteBatch, SymeMex.BaseGame.Font, CurrentLevel.ToString(), new Vector2(Rectangle.X + 20, Rectangle.Y + 20), Color.White);
        }
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            // Moves the level's shared Producer to the tooltip's right edge and middle height. It
            // then draws a translucent black backdrop over the producer's rectangle and the
            // producer itself at the top centre.
            Current.Producer.Position = new Vector2(rect.Right, rect.Center.Y);
            SymeMex.Sprite.Draw(spritebatch, new TextureEntry(SymeMex.BaseGame.Blank), Current.Producer.Rectangle.Rectangle, new Color(0, 0, 0, 0.15f));
            Current.Producer.Draw(spritebatch, new Vector2(rect.Center.X, rect.Top), opacity);
        }
    }
    /// <summary>
    /// A storage building with a Stored count shown against its level's Space. It can be deleted
    /// only while empty, and a click on it opens the selling screen.
    /// </summary>
    public class Storage : LeveledExternalLayoutBoxListed<StorageEntry>, Tooltiped
    {
        SpriteButton upgradebutton;
        SpriteButton deletebutton;
        public Stage Stage;
        public StorageType Entry;
        public MultipleSprite Sprites = new MultipleSprite(2);
        Sprite Badge = new Sprite(Textures.Stage.Level);
        Color gold = CyraRen.ToColor("EDCE66");
        /// <summary>
        /// Compared with Current.Space only in the "Stored/Space" label. A storage holding 12 of 50
        /// shows "12/50".
        /// </summary>
        public int Stored;
        Text StorageInfo;
        public Storage(StorageType entry, Stage stage, int level) : base(entry, level)
        {
            Stage = stage;
            upgradebutton = new SpriteButton(Textures.Factories.UpgradeButton1, Textures.Factories.UpgradeButton2, stage.AnimationManager);
            upgradebutton.Padding = new Margin(25, 15);
            deletebutton = new SpriteButton(Textures.Factories.DeleteButton1, Textures.Factories.DeleteButton2, Stage.AnimationManager, "X");
            deletebutton.Padding = new Margin(7, 15);
            Entry = entry;


            Sprites = new MultipleSprite(2, stage.AnimationManager);
            Sprites.Position = new Vector2(Rectangle.Center.X, Rectangle.Bottom);
            Load(Current);

            upgradebutton.Position = new Vector2(100000, 100000);
            // Overrides the padding set in the constructor's first lines with a smaller vertical
            // value.
            this.upgradebutton.Padding = new Margin(25, 7);


            this.StorageInfo = new Text(SymeMex.BaseGame.Font, stage.AnimationManager, "", ImageOrigin.North);
            StorageInfo.SetText(Stored + "/" + Current.Space);


            AddItem(new PositionRuleListed(Badge, 0.125f, 0.11111111f, ImageOrigin.North));

            AddItem(new TextPositionRuleListed(upgradebutton, -0.09375f, -0.05555555555555555555555555555556f, ImageOrigin.South));
            AddItem(new TextPositionRuleListed(deletebutton, -0.15625f, -0.05555555555555555555555555555556f, ImageOrigin.Southeast));
            AddItem(new TextPositionRuleListed(StorageInfo, 0.21875f, 0, ImageOrigin.North));
        }
        public Storage(StorageType entry, Stage stage) : this(entry, stage, 1) { }
        public void Load(StorageEntry entry)
        {
            // Slot 0 shows frame 0 of the texture as a still picture and slot 1 the animated
            // texture. The animated one is shown.
            Sprites.Sprites[0] = new Sprite(entry.Texture, 0, ImageOrigin.South);
            Sprites.Sprites[1] = new Sprite(entry.Texture, ImageOrigin.South);
            Sprites.SetSprite(1);
        }
        public void Open()
        {
            Stage.ScreenManager.AddScreen(new Selling(Stage));
        }
        public void Change()
        {

        }
        public override void Update()
        {
            Sprites.Update();
            upgradebutton.Update();
            deletebutton.Update();
            // The label is rebuilt every frame, so changes to Stored or to the level's Space
            // appear at once.
            StorageInfo.SetText(Stored + "/" + Current.Space);
        }
        public override void HandleInput()
        {
            upgradebutton.HandleInput();
            if (Upgradeable == true && upgradebutton.Click == true)
            {
                UpgradeFactory();
            }
            deletebutton.HandleInput();
            if (deletebutton.Click == true)
            {
                // Deleting needs an empty storage. Otherwise the X and the stock label flash red
                // and nothing else happens.
                if (Stored == 0)
                {
                    SymeMex.BaseGame.ScreenManager.AddScreen(new ConfirmScreen(Script.DeleteStorage, new DeleteFactoryAction(Stage, Index)));
                }
                else
                {
                    deletebutton.Content.Colors.Clear();
                    deletebutton.Content.ColorTo(Color.Red, 0.3f);
                    deletebutton.Content.AddColor(Color.White, 0.3f);
                    StorageInfo.Colors.Clear();
                    StorageInfo.ColorTo(Color.Red, 0.3f);
                    StorageInfo.AddColor(Color.White, 0.3f);
                }
            }
            if (!SymeMex.BaseGame.MouseCaptured)
            {
                if (Rectangle.Contains(SymeMex.BaseGame.MousePosition))
                {
                    if (SymeMex.BaseGame.LeftClick == true)
                    {
                        Open();
                    }
                    else
                    {
                        // The stock tooltip appears only when Data.ProductsTotal is above zero.
                        if(Data.ProductsTotal > 0)
                        {
                            if (Stage.Tooltip.Active == false)
                            {
                                if (Layouts.Current == Layouts.High)
                                {
                                    Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - ((int)Entry.Items.Height + 72), (int)Entry.Items.Width + 72, (int)Entry.Items.Height + 72));
                                }
                                else
                                {
                                    Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - ((int)Entry.Items.Height + 54), (int)Entry.Items.Width + 54, (int)Entry.Items.Height + 54));
                                }
                            }
                        }
                    }
                }
            }
        }
        public void UpgradeFactory()
        {
            if (Upgradeable == true)
            {
                // Follows the same payment order as the production building, then flashes the
                // storage light blue.
                if (NextLevel().Conditions.Check() == true)
                {
                    NextLevel().Conditions.Pay();
                    Upgrade();
                    Sprites.Colors.Clear();
                    Sprites.ColorTo(Color.LightBlue, 0.3f);
                    Sprites.AddColor(Color.White, 0.3f);
                    Sounds.Upgrade.Play();
                }
                else
                {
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
        public override void Draw(SpriteBatch spriteBatch)
        {
            Sprites.DrawInPosition(spriteBatch, new Vector2(Rectangle.Center.X, Rectangle.Bottom));
            // The stock label is drawn over the building and before the buttons.
            StorageInfo.Draw(spriteBatch);
            if (Upgradeable == true)
            {
                upgradebutton.Content.SetText(NextLevel().Conditions.Items[0].Count.ToString());
                upgradebutton.Draw(spriteBatch);
            }
            deletebutton.Draw(spriteBatch);
            Badge.Draw(spriteBatch);
            Text.Draw(spriteBatch, SymeMex.BaseGame.Font, CurrentLevel.ToString(), Badge.Position, Color.White);
        }
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            // Recomputes the item list's layout at the tooltip's left edge. The list's Height and
            // Width used below then reflect its current contents.
            Entry.Items.Update();
            Entry.Items.Position = new Vector2(rect.Left, rect.Center.Y);
            Entry.Items.UpdateRectangles();
            // Resizes the tooltip around the list on every draw. A 200x100 list gives 280x180 in
            // the high layout and 254x154 otherwise.
            if (Layouts.Current == Layouts.High)
            {
                Stage.Tooltip.SetRectangle(new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (int)(Entry.Items.Height + 80), (int)Entry.Items.Width + 80, (int)Entry.Items.Height + 80));
            }
            else
            {
                Stage.Tooltip.SetRectangle(new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y - (int)(Entry.Items.Height + 54), (int)Entry.Items.Width + 54, (int)Entry.Items.Height + 54));
            }
            // A translucent black backdrop goes under the item list before the list is drawn.
            SymeMex.Sprite.Draw(spritebatch, new TextureEntry(SymeMex.BaseGame.Blank), Entry.Items.Rectangle.Rectangle, new Color(0, 0, 0, 0.15f));
            Entry.Items.Draw(spritebatch);
        }
    }
}
