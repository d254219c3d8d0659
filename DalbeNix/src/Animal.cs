/*
 * Runs one pen animal as a timed state machine over three states (Walking, Hungry, Eating) that
 * Update checks in order every frame. Walking wanders to random points in the current layout's
 * pen, and once hunger time passes it heads to the feeder when the shared grass count covers its
 * ration. Eating takes grass from that shared count and builds up eatenFood, which Produce spends
 * on new products. An animal left Hungry too long fades out, and Die then removes it from the
 * stage lists. Move and RotateSprites are shared by all three states to pick the travel time and
 * the facing sprite.
 */
using SymeMex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeNix
{
    /// <summary>
    /// Holds the stage and entry it belongs to, nine directional sprites, and the states that drive
    /// them.
    /// </summary>
    public class Animal
    {
        public Stage Stage;
        public AnimalEntry Entry;

        /// <summary>
        /// This initializer is replaced in the constructor by a sprite set bound to the stage's
        /// animation manager.
        /// </summary>
        public MultipleSprite Sprites = new MultipleSprite(9);
        public StatesManager States = new StatesManager();
        /// <summary>
        /// Walking and Hungry use TimePassed to time their phases, and Eating only needs the
        /// Beginning and Active flags.
        /// </summary>
        public TimeState Walking = new TimeState(), Hungry = new TimeState();
        public StateEmpty Eating = new StateEmpty();
        /// <summary>
        /// Food eaten but not yet turned into products. It grows by Entry.Food per meal and drops
        /// by Entry.ProductionFood per Produce call.
        /// </summary>
        float scaler = 1.08f;
        int eatenFood;
        bool Speak;
        /// <summary>
        /// Indices 5 to 7 mirror textures 3, 2 and 1, so right-facing poses reuse the left-facing
        /// art. The animal starts at (0, -550) and walks in at speed 500 to a random pen point.
        /// </summary>
        public Animal(AnimalEntry entry, Stage stage)
        {
            Stage = stage;
            Entry = entry;
            Sprites = new MultipleSprite(9, stage.AnimationManager);
            Sprites.Sprites[0] = new Sprite(entry.Textures[0], ImageOrigin.Center);
            Sprites.Sprites[1] = new Sprite(entry.Textures[1], ImageOrigin.Center);
            Sprites.Sprites[2] = new Sprite(entry.Textures[2], ImageOrigin.Center);
            Sprites.Sprites[3] = new Sprite(entry.Textures[3], ImageOrigin.Center);
            Sprites.Sprites[4] = new Sprite(entry.Textures[4], ImageOrigin.Center);
            Sprites.Sprites[5] = new Sprite(entry.Textures[3], ImageOrigin.Center);
            Sprites.Sprites[5].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.Sprites[6] = new Sprite(entry.Textures[2], ImageOrigin.Center);
            Sprites.Sprites[6].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.Sprites[7] = new Sprite(entry.Textures[1], ImageOrigin.Center);
            Sprites.Sprites[7].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.Sprites[8] = new Sprite(entry.Textures[5], ImageOrigin.Center);
            Sprites.SetSprite(0);
            Sprites.Position = new Vector2(0, -550);
            States.ChangeState(Walking, false);
            Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), 500);
        }
        public void Change() { }
        /// <summary>
        /// States and sprites are advanced first, so the Beginning, Active and Moving flags checked
        /// below already hold this frame's values.
        /// </summary>
        public void Update() 
        {
            States.Update();
            Sprites.Update();
            
            if (States.CurrentState == Walking)
            {
                if (Walking.Active)
                {
                    // With HungerTime 10, the animal wanders until 10, seeks food between 10 and
                    // 15 when there is enough grass, and turns Hungry after 15.
                    if (Walking.TimePassed > Entry.HungerTime * 1.5f) States.ChangeState(Hungry);
                    else if (Walking.TimePassed > Entry.HungerTime)
                    {
                        if (Data.Grass.Count >= Entry.Food)
                        {
                            // Pending production is paid out before leaving for the feeder, and
                            // the same check is repeated in every branch that ends a wander leg.
                            if (eatenFood >= Entry.ProductionFood)
                            {
                                eatenFood -= Entry.ProductionFood;
                                Produce();
                            }
                            States.ChangeState(Eating);
                        }
                        else
                            if (!Sprites.Moving)
                            {
                                if (eatenFood >= Entry.ProductionFood)
                                {
                                    eatenFood -= Entry.ProductionFood;
                                    Produce();
                                }
                                Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), Entry.Speed);
                            }
                    }
                    else if (!Sprites.Moving)
                    {
                        if (eatenFood >= Entry.ProductionFood)
                        {
                            eatenFood -= Entry.ProductionFood;
                            Produce();
                        }
                        Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), Entry.Speed);
                    }
                }
                else if (Walking.Beginning)
                {
                    Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), Entry.Speed);
                }
            }
            else if (States.CurrentState == Hungry)
            {
                if (Hungry.Active)
                {
                    // A Hungry animal that finds no food within four grass grow times starts a
                    // 3-unit fade and clears its state. The final else branch below calls Die once
                    // the colour reaches TransparentWhite.
                    if (Hungry.TimePassed > Data.GrassPlant.Current.GrowTime * 4)
                    {
                        Sprites.ColorTo(Color.TransparentWhite, 3f);
                        States.ChangeState(null);
                    }
                    else if (Data.Grass.Count >= Entry.Food) States.ChangeState(Eating);
                    else if (!Sprites.Moving)
                    {
                        // Hungry animals wander at a quarter of their normal speed.
                        Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), Entry.Speed / 4);
                        if (!Speak) Speak = true;
                    }
                }
                else if (Hungry.Beginning)
                {
                    Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), Entry.Speed / 4);
                    // Grey tint spread over twice the hunger time, shown as hunger. A meal
                    // restores white.
                    Sprites.ColorTo(new Color(0.5f, 0.5f, 0.5f, 1), Entry.HungerTime * 2);
                    Speak = false;
                }
            }
            else if (States.CurrentState == Eating)
            {
                if (Eating.Active)
                {
                    // The meal is taken only on arrival at the feeder. If other animals used up
                    // the grass on the way, it goes back to its previous state without eating.
                    if (!Sprites.Moving)
                    {
                        if (Data.Grass.Count >= Entry.Food)
                        {
                            Data.Grass.Count -= Entry.Food;
                            eatenFood += Entry.Food;
                            if (Sprites.Color != Color.White) Sprites.ColorTo(Color.White, 1);
                            States.ChangeState(Walking);
                        }
                        else States.ChangeState(States.PreviousState, false);
                    }
                }
                else if (Eating.Beginning)
                {
                    // The target x is random within the feeder width less 40 px on each side. The
                    // target y is one fifth of the animal's sprite height below the feeder's
                    // position.
                    int feederX = (int)Stage.food.Position.X, feederY = (int)Stage.food.Position.Y;
                    // The speed is a weighted mean of walk and run speed. With Speed 60 and
                    // RunSpeed 150 it is (120+150)/3 = 90. Hungry animals use the full run speed.
                    if (States.PreviousState == Walking) Move(new Vector2(BaseGame.Random.Next(feederX - Stage.food.currentrect.Width / 2 + 40, feederX + Stage.food.currentrect.Width / 2 - 40), feederY + Sprites.currentrect.Height / 5), (Entry.Speed * 2 + Entry.RunSpeed) / 3);
                    else if (States.PreviousState == Hungry) Move(new Vector2(BaseGame.Random.Next(feederX - Stage.food.currentrect.Width / 2 + 40, feederX + Stage.food.currentrect.Width / 2 - 40), feederY + Sprites.currentrect.Height / 5), Entry.RunSpeed);
                }
            }
            else if (Sprites.Color == Color.TransparentWhite) Die();
        }

        /// <summary>
        /// Each product entry adds Count new products, placed at random within 50 around the
        /// animal.
        /// </summary>
        public void Produce()
        {
            foreach (var item in Entry.Products.Items)
            {
                for (int i = 0; i < item.Count; i++)
                {
                    Product prod = new Product(Stage.AnimationManager, item.Item);
                    prod.Sprite.RandomizePosition(this.Sprites.Position, 50);
                    Stage.Products.Add(prod);
                }
            }
        }
        /// <summary>
        /// The animal is taken off the shared Animals list and its species list, and its entry
        /// count goes down by one.
        /// </summary>
        public void Die()
        {
            Stage.Animals.Remove(this);
            Entry.Count--;
            if (Entry == Data.Chicken) Stage.Chickens.Remove(this);
            else if (Entry == Data.Sheep) Stage.Sheep.Remove(this);
            else if (Entry == Data.Cow) Stage.Cows.Remove(this);
            Sprites.State = AnimationState.Dead;
        }
        /// <summary>
        /// The duration is distance divided by speed. For example, 300 px at speed 100 gives 3. The
        /// facing sprite is then picked from the same start and target.
        /// </summary>
        public void Move(Vector2 position, float speed)
        {
            float distance = Vector2.Distance(Sprites.Position, position);
            float time = distance / speed;
            Sprites.MoveTo(position, time);
            RotateSprites(Sprites.Position, position);
        }
        public void RotateSprites(Vector2 from, Vector2 to)
        {
            // Atan2 gives the heading in radians from -π to π. For example, (10, 10) gives 0.785,
            // which is below 0.9, so sprite 5 is used. Headings near 0 use sprite 6 and headings
            // near ±π use sprite 2, its unflipped mirror. The negative side switches to 2 past
            // -2.6, and the positive side past 2.7.
            float Angle = (float)Math.Atan2(to.Y - from.Y, to.X - from.X);
            if (Angle < 0)
                if (Angle > -0.3)
                    Sprites.SetSprite(6);
                else if (Angle > -0.9)
                    Sprites.SetSprite(7);
                else if (Angle > -2.1)
                    Sprites.SetSprite(0);
                else if (Angle > -2.6)
                    Sprites.SetSprite(1);
                else
                    Sprites.SetSprite(2);
            else
                if (Angle < 0.3)
                    Sprites.SetSprite(6);
                else if (Angle < 0.9)
                    Sprites.SetSprite(5);
                else if (Angle < 2.1)
                    Sprites.SetSprite(4);
                else if (Angle < 2.7)
                    Sprites.SetSprite(3);
                else
                    Sprites.SetSprite(2);
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            Sprites.Draw(spriteBatch);
        }

    }
}
