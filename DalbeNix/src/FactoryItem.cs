/*
 * Represents one row in a build shop list, holding either a production building type or a storage
 * building type and drawing its icon, name, gold price and, for production rows, the first
 * product's icon. The constructors build the child texts and sprites and register the name, price
 * and product icon with layout rules from LayoutBoxListed, while the building icon is placed by
 * hand in Draw. The list drives Select, DeSelect, Focus and DeFocus, which fade one shared
 * highlight sprite. HandleInput opens a tooltip through the Stage, and DrawTooltip draws the
 * building's producer preview as that tooltip's content.
 */
using System;
using Microsoft.Xna.Framework;
using SymeMex;
using Microsoft.Xna.Framework.Graphics;

namespace DalbeNix
{
    /// <summary>
    /// A shop row for either a production building or a storage building; IsStorage picks the branch,
    /// and in storage rows Entry and productsprite stay null.
    /// </summary>
    public class FactoryItem : LayoutBoxListed, Tooltiped
    {
        public FactoryType Entry;
        public Sprite sprite;
        public Sprite productsprite;
        public Text Name;
        public Text Price;

        public bool IsStorage;
        public StorageType StorageType;

        public Sprite highlight;

        /// <summary>
        /// Used in HandleInput to check Stage.Tooltip and to open the tooltip through Stage.Tools.
        /// </summary>
        Stage Stage;

        /// <summary>
        /// focusColor and red hold the same value, as do the two transparent ones, so focus and selection
        /// tint the highlight identically and only alpha differs.
        /// </summary>
        Color focusColor = new Color(1f,0.43529412f,0.44705883f,1f);
        Color red = new Color(1f,0.43529412f,0.44705883f,1f);
        Color transparentFocusColor = new Color(1f,0.43529412f,0.44705883f,0f);
        Color transparentred = new Color(1f,0.43529412f,0.44705883f,0f);
        /// <summary>
        /// Price text color, applied in both constructors.
        /// </summary>
        Color gold = CyraRen.ToColor("EDCE66");

        /// <summary>
        /// Reads Products[0] and Conditions[0], so entry.Current must have at least one product and
        /// one condition; the price shown is the Count of the first condition.
        /// </summary>
        public FactoryItem(FactoryType entry, Stage stage, AnimationManager anim) : base()
        {
            this.Stage = stage;
            InView = true;
            Active = true;
            Entry = entry;
            sprite = new Sprite(entry.Current.Texture, ImageOrigin.Center);
            productsprite = new Sprite(entry.Current.Products[0].Item.Texture, ImageOrigin.Right);
            Name = new Text(BaseGame.Font, entry.Current.Name, ImageOrigin.Left);
            Price = new Text(BaseGame.Font, anim, entry.Current.Conditions[0].Count.ToString(), ImageOrigin.Bottom);
            Price.Color = gold;
            highlight = new Sprite(Textures.Stage.Highlight, anim);
            highlight.Color = Color.TransparentWhite;
            AddItem(new TextPositionRuleListed(Name, 0.333333343f, 0.2f, ImageOrigin.Top,1f,true));
            AddItem(new TextPositionRuleListed(Price, 0f, -0.1f,ImageOrigin.LeftTop,1f,true));
            AddItem(new PositionRuleListed(productsprite, 0.333333343f, 0.0f, ImageOrigin.Right, 0.5f, true));
        }

        /// <summary>
        /// Storage variant: sets IsStorage so HandleInput, Draw and DrawTooltip skip every producer
        /// and product part, and registers no product icon rule; it still reads Conditions[0] for
        /// the price.
        /// </summary>
        public FactoryItem(StorageType entry, Stage stage, AnimationManager anim) : base()
        {
            this.Stage = stage;
            IsStorage = true;
            InView = true;
            Active = true;
            StorageType = entry;
            sprite = new Sprite(entry.Current.Texture, ImageOrigin.Center);
            Name = new Text(BaseGame.Font, entry.Current.Name, ImageOrigin.Left);
            Price = new Text(BaseGame.Font, anim, entry.Current.Conditions[0].Count.ToString(), ImageOrigin.Bottom);
            Price.Color = gold;
            highlight = new Sprite(Textures.Stage.Highlight, anim);
            highlight.Color = Color.TransparentWhite;
            AddItem(new TextPositionRuleListed(Name, 0.333333343f, 0.2f, ImageOrigin.Top, 1f, true));
            AddItem(new TextPositionRuleListed(Price, 0f, -0.1f, ImageOrigin.LeftTop, 1f, true));
        }

        public override void Update()
        {
            // Only the name's color follows Opacity here; the icon, product icon, price and
            // highlight get Opacity applied while drawing.
            Name.Color = CyraRen.By(Color.White, Opacity);
        }

        public override void HandleInput()
        {
            if (!IsStorage)
            {
                // Opens the tooltip only while the cursor is over this row and Stage.Tooltip is
                // not active; storage rows never open one.
                if (Rectangle.Contains(BaseGame.MousePosition) && !Stage.Tooltip.Active)
                {
                        // The tooltip box sits directly above the row, sized to the producer
                        // preview plus padding of 72 in the High layout or 54 otherwise; for
                        // example, a 200 by 100 producer in High gives a 272 by 172 box whose top
                        // is 172 above the row's top, so its bottom meets the row.
                        if (Layouts.Current == Layouts.High)
                            Stage.Tools.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Top - (Entry.Current.Producer.FullHeight+72), Entry.Current.Producer.FullWidth + 72, Entry.Current.Producer.FullHeight + 72), false, 0f);
                        else
                            Stage.Tools.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Top - (Entry.Current.Producer.FullHeight+54), Entry.Current.Producer.FullWidth + 54, Entry.Current.Producer.FullHeight + 54), false, 0f);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {            
            // Alternating row backing: Index%2 is an integer, so even rows get alpha 0.1 and odd
            // rows 0.2.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, new Color(0f, 0f, 0f, Index%2*0.1f+0.1f));
            // The highlight's animated color is further scaled by the row's Opacity, so it fades
            // with the row as well as with its own transitions.
            highlight.DrawColoredInRectangle(spriteBatch, Rectangle.Rectangle, CyraRen.By(highlight.Color, Opacity));
            // Scale and position are reassigned every frame because the building icon has no
            // layout rule; its center sits 50 pixels in from the row's left edge, on the row's
            // bottom line.
            sprite.Scale = 0.55f;
            sprite.Position = new Vector2(Rectangle.X + 50, Rectangle.Bottom);
            sprite.Color = CyraRen.By(Color.White, Opacity);
            sprite.Draw(spriteBatch);
            if (!IsStorage)
            {
                productsprite.DrawOpacity(spriteBatch,Opacity);
            }
            Name.Draw(spriteBatch);
            Price.DrawOpacity(spriteBatch, Opacity);
        }

        /// <summary>
        /// Selection fades to the highlight color over 0.5 whatever the focus state.
        /// </summary>
        public override void Select()
        {
            highlight.ColorTo(red, 0.5f);
        }

        /// <summary>
        /// On deselection the highlight falls back to the focus tint if the row is still focused,
        /// otherwise it fades out.
        /// </summary>
        public override void DeSelect()
        {
            if (Focused)
                highlight.ColorTo(focusColor, 0.5f);
            else
                highlight.ColorTo(transparentred, 0.5f);
        }

        /// <summary>
        /// Focus changes are ignored while the row is selected, so hovering does not override the
        /// selection tint; DeSelect restores the right focus state later.
        /// </summary>
        public override void Focus()
        {
            if (!Selected)
            highlight.ColorTo(focusColor, 0.5f);
        }

        public override void DeFocus()
        {
            if (!Selected)
            highlight.ColorTo(transparentred, 0.5f);
        }


        /// <summary>
        /// Tooltip content for production rows; storage rows draw nothing. The producer's Position
        /// is set before its Rectangle is read for the translucent black backing, so the backing
        /// follows this rect, and the producer then draws at the top center of rect with the given
        /// opacity.
        /// </summary>
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            if (!IsStorage)
            {
                Entry.Current.Producer.Position = new Vector2(rect.Right, rect.Center.Y);
                Sprite.Draw(spritebatch, new TextureEntry(BaseGame.Blank),Entry.Current.Producer.Rectangle.Rectangle, new Color(0f, 0f, 0f, 0.15f));
                Entry.Current.Producer.Draw(spritebatch, new Vector2(rect.Center.X, rect.Top), opacity, true, false,false);
            }
        }
    }
}
