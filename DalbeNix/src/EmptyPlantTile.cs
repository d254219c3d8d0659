using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
   /// <summary>
   /// Placeholder tile that takes a plant's slot after it is harvested or dug up; it draws nothing.
   /// </summary>
   public class EmptyPlantTile:LayoutBoxListed
    {
       public Rectangle Inner = new Rectangle(28, 79, 168, 206);
       Sprite sprite;
       Stage Stage;

        public EmptyPlantTile(Stage stage)
        {
            Stage = stage;
            sprite = new Sprite(Textures.Plants.Dirt);
            // Inner repeats the field initialiser, so the tile keeps the same inner rectangle as a
            // plant.
            Inner = new Rectangle(28, 79, 168, 206);
        }

        public void Change()
        {
            Inner = new Rectangle(28, 79, 168, 206);
        }

        public override void Update()
        {

        }
        public override void HandleInput()
        {
            // As an empty factory slot opens the tools, a click here opens the plant menu at the
            // mouse; the click has made this tile the grid's selection, which Stage plants on.
            if (!BaseGame.MouseCaptured && BaseGame.LeftClick && Rectangle.Contains(BaseGame.MousePosition) && !Stage.PlantMenu.Active)
            {
                Stage.PlantMenu.Show(BaseGame.MousePosition, BaseGame.Resolution.Inner.Rectangle.Width, BaseGame.Resolution.Inner.Rectangle.Height);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
