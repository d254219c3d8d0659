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

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
