/*
 * Shows one level goal: a picture of the wanted product or animal, the amount the player has now,
 * a divider line and the amount needed. The constructor picks the picture and producer from the
 * goal item and lays out the texts through the base layout list; with showonly it lays out only
 * the needed amount. Update recolours the current amount green once the goal condition holds and
 * red otherwise, and hovering asks the stage tooltip to show the item's producer through
 * DrawTooltip.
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
    public class Goal : LayoutBoxListed, Tooltiped
    {
        public ItemCount<Counted> Condition;
        public Sprite Sprite;//Текстура цели
        public Producer Producer;
        public Text HaveNow;
        public Sprite Line;
        public Text Needed;

        public bool ShowOnly = false;
        Stage Stage;
        /// <summary>
        /// Any goal item that is not a ProductEntry is treated as an AnimalEntry and shown with its
        /// texture 3.
        /// </summary>
        public Goal(ItemCount<Counted> goal, Stage stage, bool showonly)
        {
            Stage = stage;
            ShowOnly = showonly;
            if (goal.Item is ProductEntry)
            {

                Sprite = new Sprite((goal.Item as ProductEntry).Texture);
                Producer = (goal.Item as ProductEntry).Producer;
            }
            else { Sprite = new Sprite((goal.Item as AnimalEntry).Textures[3]); Producer = (goal.Item as AnimalEntry).Producer; }
            Condition = goal;
            HaveNow = new Text(BaseGame.Font2, FormatCount(Condition.Item.Count), ImageOrigin.TopCenter);
            Line = new Sprite(TextureCreator.SolidColor(BaseGame.Graphics.GraphicsDevice, new Color(112, 112, 112), 55, 3), ImageOrigin.TopCenter);
            Needed = new Text(BaseGame.Font2, FormatCount(Condition.Count), ImageOrigin.TopCenter);
            Needed.Color = new Color(112, 112, 112);
            if (showonly)
            {
                base.AddItem(new TextPositionRuleListed(Needed, 0, 0.5f, ImageOrigin.TopCenter, 0.9f));
            }
            else
            {
                base.AddItem(new TextPositionRuleListed(HaveNow, 0, 0.5f, ImageOrigin.TopCenter, 0.9f));
                // Vertical offsets are fractions of 160: the current amount starts at 80, the line
                // sits 2 below it and the needed amount 6 below it. With a text 30 high the line
                // is at (80 + 30 + 2) / 160 = 0.7.
                base.AddItem(new PositionRuleListed(Line, 0, (80f + HaveNow.Height + 2f) / 160f, ImageOrigin.TopCenter));
                base.AddItem(new TextPositionRuleListed(Needed, 0, (80f + HaveNow.Height + 6f) / 160f, ImageOrigin.TopCenter, 0.9f));
            }
            base.UpdateAll();
        }
        public Goal(ItemCount<Counted> goal,Stage stage) : this(goal,stage,false)
        {
            
        }
        public override void Update()
        {
            Sprite.Update();
            HaveNow.SetText(FormatCount(Condition.Item.Count));
            if (Condition.Check()) { HaveNow.Color = new Color(126, 216, 154); }
            else{HaveNow.Color= new Color(178, 86, 86); }
        }
        public override void HandleInput()
        {
            // A tooltip opens only when none is already active and the goal has a producer; its
            // box starts Producer.FullWidth left of the goal, just below it, and is 72 larger than
            // the producer in the High layout and 54 larger otherwise.
            if (Rectangle.Contains(BaseGame.MousePosition) && Producer!=null && Stage!=null && !Stage.Tooltip.Active)
            {
                if(Layouts.Current == Layouts.High) Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.Left-Producer.FullWidth, Rectangle.Rectangle.Bottom, Producer.FullWidth+72, Producer.FullHeight+72),false,0);
                else Stage.Tooltip.ShowTooltip(this, Rectangle.Rectangle, new Rectangle(Rectangle.Rectangle.Left - Producer.FullWidth, Rectangle.Rectangle.Bottom, Producer.FullWidth + 54, Producer.FullHeight + 54), false, 0);
            }
        }
        /// <summary>
        /// Counts under 10000 print in full; larger ones print whole thousands with K, truncated,
        /// so 25300 becomes 25K and 10999 becomes 10K.
        /// </summary>
        public string FormatCount(int count)
        {
                if (count < 10000)
                {
                    return count.ToString();
                }
				return (count / 1000)+"K";
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The picture fills a square as wide as the box, placed at its top.
            Sprite.DrawInRectangleProportional(spriteBatch, new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Width, Rectangle.Rectangle.Width), false, base.Opacity);

            if (!ShowOnly)
            {
                HaveNow.DrawOpacity(spriteBatch, base.Opacity);
                Line.DrawOpacity(spriteBatch, base.Opacity);
            }
            Needed.DrawOpacity(spriteBatch, base.Opacity);
        }
        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {
            
            Producer.Position = new Vector2(rect.Right, rect.Center.Y);
            // A faint black backdrop is drawn behind the producer only when it has products.
            if (Producer.Products.Count != 0) { Sprite.Draw(spritebatch, new TextureEntry(BaseGame.Blank), Producer.Rectangle.Rectangle, new Color(0, 0, 0, 0.15f)); }
            Producer.Draw(spritebatch, new Vector2(rect.Center.X, rect.Top), opacity);
        }
    }

}
