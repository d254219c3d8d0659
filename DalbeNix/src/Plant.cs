/*
 * A planted tile that grows through its sprite animation, pauses halfway to wait for water, and
 * ends either blooming or dead. Update moves it through these states and counts frames in Counter.
 * HandleInput turns clicks into watering, into a harvest sent toward the food target or a storage,
 * or into clearing a dead plant. A harvest or a clear puts an EmptyPlantTile in this tile's slot.
 * Draw places the sprite on the tile and, when pixel shaders are supported, blends it toward its
 * next animation frame through the stage's fade effect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
   public class Plant:LayoutBoxListed
    {
        public Sprite Sprite;
        Sprite Badge = new Sprite(Textures.Stage.Gatherer);
        public Sprite Dirt;
       /// <summary>
       /// ThirstyState is the waiting phase that Update runs, and Thirsty is the flag a click or
       /// heavy rain clears to end it; Thirsty also shows the water icon.
       /// </summary>
       public bool ThirstyState;
       /// <summary>
       /// Frames counted by Update, reset on each state change; in the thirsty phase reaching 600
       /// kills the plant.
       /// </summary>
       int Counter;
       public bool Dead;
       public bool Bloom;
       public bool Gathered;
       public bool Thirsty;
       public Rectangle Inner = new Rectangle(28, 79, 168, 206);
       public PlantEntry Entry;
       /// <summary>
       /// Set once the plant has been watered, so the halfway check does not make it thirsty again.
       /// </summary>
       public bool full;

       public Stage Stage;
       Margin padding;

        public Plant(PlantEntry entry,Stage stage)
        {
            Stage = stage;
            Entry = entry;
            Sprite = new Sprite(entry.Texture, Stage.AnimationManager, ImageOrigin.TopLeft);
            Sprite.SetCurrentAnimation(1, Entry.GrowTime/2f);
            Dirt = new Sprite(Textures.Plants.Dirt, Stage.AnimationManager);
            Dirt.Color = Color.TransparentWhite;
            Inner = new Rectangle(28, 79, 168, 206);
        }

        public void Change()
        {
            Inner = new Rectangle(28, 79, 168, 206);
        }

        public override void Update()
        {
            // Dead and blooming plants no longer change here; only HandleInput acts on them.
            if(Dead ||Bloom)
            {
                return;
            }
            // While thirsty the sprite is not updated, so growth stops and only Counter advances.
            if (ThirstyState)
            {
                Counter++;
                // A player click clears Thirsty, and strong rain over 0.5 counts as watering too.
                if (!Thirsty || (Stage.Rain.Raining && Stage.Rain.Power.Value > 0.5f))
                {
                    Thirsty = false;
                    Counter = 0;
                    ThirstyState = false;
                    Sprite.SetCurrentAnimation(3, Entry.GrowTime/2f);
                    Sprite.ColorTo(Color.White, 0.5f);
                    full = true;
                }
                // The watering check runs first, so a plant watered on its 600th frame lives;
                // without water it fades to dark gray and dies.
                if (Counter == 600)
                {
                    Sprite.ColorTo(new Color(0.2f,0.2f,0.2f), 0.5f);
                    Dead = true;
                    ThirstyState = false;
                    Thirsty = false;
                    return;
                }
            }
            else
            {
                Sprite.Update();
                Counter++;
                // The halfway pose, e.g. pose 3 of 8. If it is raining the thirst phase is
                // skipped; otherwise the plant turns red over 10 and waits for water.
                if (Sprite.CurrentPose == Sprite.Entry.PosesRectangles.Length / 2 - 1 && !full)
                {
                    if (Stage.Rain.Raining)
                    {
                        Thirsty = false;
                        Counter = 0;
                        ThirstyState = false;
                        Sprite.SetCurrentAnimation(3, Entry.GrowTime/2f);
                        Sprite.ColorTo(Color.White, 0.5f);
                        full = true;
                    }
                    else
                    {
                        Counter = 0;
                        ThirstyState = true;
                        Sprite.SetCurrentAnimation(2, 10);
                        Sprite.ColorTo(Color.Red, 10);
                        Thirsty = true;
                    }
                   
                }
                // The last pose, e.g. pose 7 of 8, makes the plant bloom, turn yellow and drop any
                // thirst flag.
                if (Sprite.CurrentPose == Sprite.Entry.PosesRectangles.Length - 1)//Animation finished. 
                {
                    Sprite.SetCurrentAnimation(4, 60);
                    Sprite.ColorTo(Color.Yellow, 0.5f);
                    Bloom = true;
                    Thirsty = false;
                }
            }

        }
        public override void HandleInput()
        {
            // The hit area follows the current pose's top padding with fixed side and bottom
            // margins. A hit captures the mouse so tiles checked later ignore it.
            padding = Sprite.Entry.Paddings[Sprite.CurrentPose];
            if (!BaseGame.MouseCaptured && Sprite.SimpleCheckHit(BaseGame.MousePosition, new Margin(30, this.padding.Top, 30, 20)))
            {
                BaseGame.MouseCaptured = true;
                if (BaseGame.LeftClick)
                {
                    if (Thirsty)
                    {
                        Thirsty = false;
                        Sounds.Water.Play();
                    }
                    else if (Bloom)
                    {
                        // Stored load is the sum of all product counts except Grass, and only the
                        // first product's count must fit; Grass always passes. With capacity 50
                        // and 45 stored, a count of 5 fits and 6 does not.
                        int sum = 0;
                        foreach (ProductEntry product in Data.Products)
                        {
                            if (product.Name != "Grass")
                                sum += product.Count;
                        }
                        if (Data.Storage.Capacity - sum >= Entry.Products.Items[0].Count||Entry.Name=="Grass")
                        {
                            foreach (ItemCount<ProductEntry> item in Entry.Products.Items)
                            {
                                for (int count = 0; count < item.Count; count++)
                                {
                                    // One sprite per unit starts within 50 of the mouse. Grass
                                    // flies to 50 above the food target and other products to the
                                    // first storage with free space; if no storage has space the
                                    // sprite gets no target. Each sprite then fades and is ended
                                    // after 1.7.
                                    Sprite flyingSprite = new Sprite(item.Item.Texture, Stage.AnimationManager, ImageOrigin.Bottom, true);
                                    flyingSprite.RandomizePosition(BaseGame.MousePosition, 50);
                                    if (Entry.Name == "Grass")
                                    {
                                        flyingSprite.AnimateTo(new Vector2(Stage.food.Position.X, Stage.food.Position.Y-50), Color.White, 0.4f, 1);
                                    }
                                    else
                                    {
                                        foreach (Listed factory in Stage.Factories.Items)//Find storage
                                        {
                                            if (factory is Storage)//check storage
                                            {
                                                Storage storage = factory as Storage;

                                                if (storage.Current.Space - storage.Stored > 0)
                                                {
                                                    flyingSprite.AnimateTo(storage.Rectangle.Center, Color.White, 0.4f, 1);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    flyingSprite.AddColor(Color.TransparentWhite, 0.7f);

                                    Stage.AnimationManager.AddAnimation(new EndAnimation(flyingSprite, 1.7f));

                                }
                            }
                            // The tile is then replaced by an empty one at the same Index.
                            Entry.Products.Receive();
                            Stage.Plants.SetItem(Index, new EmptyPlantTile(Stage));
                            Sounds.Dig.Play();
                            Sounds.Product.Play();
                        }
                        else
                        {
                            // With no room, every storage flashes red and then back to white; its
                            // colour queue is cleared first so the flash starts at once.
                            foreach (Listed factory in Stage.Factories.Items)
                            {
                                if (factory is Storage)
                                {
                                    Storage storage = factory as Storage;
                                    storage.Sprites.Colors.Clear();
                                    storage.Sprites.ColorTo(Color.Red, 0.3f);
                                    storage.Sprites.AddColor(Color.White, 0.3f);
                                }
                            }
                        }

                    }
                    else if (Dead)
                    {
                        Stage.Plants.SetItem(Index, new EmptyPlantTile(Stage));
                        Sounds.Dig.Play();
                    }
                }
            }
        }

     

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Dirt starts transparent, so it is drawn only if its colour is changed elsewhere.
            if (Dirt.Color != Color.TransparentWhite)
            {
                Dirt.Position = Rectangle.Center;
                Dirt.Draw(spriteBatch);
            }
            // The sprite sits 20 above the tile centre.
            Sprite.Position = new Vector2(Rectangle.Center.X, Rectangle.Center.Y - 20);
            if (BaseGame.SupportsPixelShader)
            {

                // At the end of the animation the next frame wraps to the first. The offset to it
                // is a fraction of the texture size, e.g. 256 px to the right on a 1024-wide
                // texture gives xfade 0.25, and the eased frameblend sets how far the blend has
                // gone.
                Rectangle currentRect = Sprite.currentrect.Rectangle;
                Rectangle nextRect;
                if (Sprite.currentframe < Sprite.CurrentAnimation.Frames.Length - 1)
                 nextRect = Sprite.Entry.PosesRectangles[Sprite.CurrentAnimation.Frames[Sprite.currentframe + 1]].Rectangle;
                else
                 nextRect = Sprite.Entry.PosesRectangles[Sprite.CurrentAnimation.Frames[0]].Rectangle;

                float xfade = (float)(nextRect.X-currentRect.X) / Sprite.Entry.Texture.Width;
                float yfade = (float)(nextRect.Y - currentRect.Y) / Sprite.Entry.Texture.Height;
                float u = Easings.QuadInOut(Sprite.frameblend, 0, 1, 1);
                Stage.FadeEffect.SetAll(u,xfade,yfade);
                
                // The batch is ended and begun again in Immediate mode, so the sprite is drawn
                // while the fade effect's pass is active and the effect applies only to it; it is
                // then reopened in Immediate mode, as the stage draws in that mode.
                spriteBatch.End();
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());
                Stage.FadeEffect.Effect.Begin();
                Stage.FadeEffect.Effect.CurrentTechnique.Passes[0].Begin();

                Sprite.Draw(spriteBatch);
                Stage.FadeEffect.Effect.CurrentTechnique.Passes[0].End();
                Stage.FadeEffect.Effect.End();
                spriteBatch.End();
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());
            }
            else
            {
                Sprite.Draw(spriteBatch);
            }
            // A blooming plant shows a badge with its first product's count above the tile's
            // top-left corner, and a thirsty one shows the water icon in the same place.
            if (Bloom)
            {
                Sprite.Draw(spriteBatch, Textures.Plants.Bloom, new Vector2(Rectangle.X, Rectangle.Y - 30), Color.White, ImageOrigin.TopLeft);
                Text.Draw(spriteBatch, BaseGame.Font, Entry.Products.Items[0].Count.ToString(),new Vector2(Rectangle.X, Rectangle.Y - 30), Color.White);
            }
            if (Thirsty)
            {
                Sprite.Draw(spriteBatch, Textures.Plants.Water, new Vector2(Rectangle.X, Rectangle.Y - 30), Color.White, ImageOrigin.TopLeft);
            }
        }
    }
}
