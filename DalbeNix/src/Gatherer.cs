/*
 * Moves a hedgehog-sprite gatherer into the pen, then runs a per-frame loop between three states:
 * wandering to random pen points, walking to a product no other gatherer has targeted, and
 * gathering it. Update advances the state manager and sprites, waits out the entry move, then
 * branches on the current state's Beginning or Active phase. Gathering removes the product from
 * the shared Stage.Products list, sends a fading copy toward a storage with free room and bumps
 * the product entry's count, or flashes every storage red when capacity is reached. Move turns a
 * destination into a timed sprite move and picks a facing frame through RotateSprites.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

using SymeMex;

namespace DalbeNix
{
    public class Gatherer
    {
        /// <summary>
        /// Nine facing frames; the constructor replaces this instance with one bound to the stage's
        /// animation manager.
        /// </summary>
        public MultipleSprite Sprites = new MultipleSprite(9);
        public StatesManager States = new StatesManager();
        public TimeState Walking = new TimeState();
        public TimeState Gathering = new TimeState();
        public StateEmpty Wandering = new StateEmpty();
        public Stage Stage;
        /// <summary>
        /// Product being walked to or gathered, null otherwise; other gatherers read it while
        /// wandering so that two never claim the same product.
        /// </summary>
        private Product Target;
        /// <summary>
        /// True until the constructor's move into the pen ends; Update skips all state logic while
        /// it is set.
        /// </summary>
        private bool Entering;
        /// <summary>
        /// Move divides distance by this, so a 300-unit trip at 200 becomes a duration of 1.5
        /// passed to MoveTo.
        /// </summary>
        public float GatherSpeed = 200f;
        private int food;

        public Gatherer(Stage stage)
        {
            Stage = stage;

            Sprites = new MultipleSprite(9, Stage.AnimationManager);

            Sprites.Sprites[0] = new Sprite(Textures.Animals.Hedgehog[0], ImageOrigin.Center);
            Sprites.Sprites[1] = new Sprite(Textures.Animals.Hedgehog[1], ImageOrigin.Center);
            Sprites.Sprites[2] = new Sprite(Textures.Animals.Hedgehog[2], ImageOrigin.Center);
            Sprites.Sprites[3] = new Sprite(Textures.Animals.Hedgehog[3], ImageOrigin.Center);
            Sprites.Sprites[4] = new Sprite(Textures.Animals.Hedgehog[4], ImageOrigin.Center);

            // Frames 5 to 7 reuse textures 3, 2 and 1 mirrored horizontally, giving the
            // opposite-side facings without extra textures.
            Sprites.Sprites[5] = new Sprite(Textures.Animals.Hedgehog[3], ImageOrigin.Center);
            Sprites.Sprites[5].currenteffects = SpriteEffects.FlipHorizontally;

            Sprites.Sprites[6] = new Sprite(Textures.Animals.Hedgehog[2], ImageOrigin.Center);
            Sprites.Sprites[6].currenteffects = SpriteEffects.FlipHorizontally;

            Sprites.Sprites[7] = new Sprite(Textures.Animals.Hedgehog[1], ImageOrigin.Center);
            Sprites.Sprites[7].currenteffects = SpriteEffects.FlipHorizontally;

            Sprites.Sprites[8] = new Sprite(Textures.Animals.Hedgehog[5], ImageOrigin.Center);

            Sprites.SetSprite(0);

            Sprites.Position = new Vector2(0, -550);

            States.ChangeState(Wandering);

            // Random.Next excludes its upper bound, so the point lies in the pen from Left/Top up
            // to but not including Right/Bottom; the entry uses speed 500 rather than GatherSpeed.
            Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), 500);
            Entering = true;
        }

        public void Change()
        {
        }

        public void Update()
        {
            // Both are advanced first so the phase flags and Sprites.Moving read below reflect
            // this frame.
            States.Update();
            Sprites.Update();

            if (Entering)
            {
                if (!Sprites.Moving)
                    Entering = false;
                return;
            }

            if (States.CurrentState == Walking)
            {
                if (Walking.Active)
                {
                    // The product can leave Stage.Products while this gatherer walks, so it is
                    // checked every frame; within 5 units it switches to Gathering, and a finished
                    // move is restarted toward the product's current position.
                    if (!Stage.Products.Contains(Target))
                    {
                        Target = null;
                        States.ChangeState(Wandering);
                    }
                    else if (Vector2.Distance(Sprites.Position, Target.Sprite.Position) < 5)
                        States.ChangeState(Gathering);
                    else if (!Sprites.Moving)
                        Move(Target.Sprite.Position, GatherSpeed);
                }
                else if (Walking.Beginning)
                {
                    // Entering Walking starts the first move toward the product with walking
                    // animation 2.
                    Move(Target.Sprite.Position, GatherSpeed);
                    Sprites.SetCurrentAnimation(2);
                }
            }
            else if (States.CurrentState == Gathering)
            {
                if (Gathering.Active)
                {
                    // Timeline of one gather: past 0.5 the pickup runs once, because Target is
                    // cleared afterwards; past 1 the gatherer returns to Wandering. At 0.6 the
                    // product is taken, at 0.7 nothing happens, at 1.1 it wanders again.
                    if (Gathering.TimePassed > 1)
                        States.ChangeState(Wandering);
                    else
                        if (Gathering.TimePassed > 0.5f)
                        {
                            if (Target != null)
                            {
                                if (Stage.Products.Contains(Target))
                                {
                                    // Capacity is a global limit; when ProductsTotal equals
                                    // Capacity the product stays on the stage and the storages
                                    // flash instead.
                                    if (Data.Storage.Capacity > Data.ProductsTotal)
                                    {
                                        Product p = Target;
                                        p.Sprite.Color = Color.White;
                                        Stage.Products.Remove(p);

                                        // A separate sprite carries the pickup effect, since the
                                        // product itself is removed from the stage list just
                                        // above.
                                        Sprite flyingSprite = new Sprite(p.Entry.Texture, Stage.AnimationManager, ImageOrigin.Center, true);
                                        flyingSprite.Position = p.Sprite.Position;

                                        // Only the first Storage with Space above Stored gets the
                                        // fly-to animation; if none has room, the sprite stays at
                                        // the product's spot and only fades.
                                        foreach (Listed listed in Stage.Factories.Items)
                                        {
                                            if (listed is Storage)
                                            {
                                                Storage storage = listed as Storage;
                                                if (storage.Current.Space - storage.Stored > 0)
                                                {
                                                    flyingSprite.AnimateTo(storage.Rectangle.Center, Color.White, 0.4f, 1);
                                                    break;
                                                }
                                            }
                                        }
                                        // The copy fades to transparent while flying and is handed
                                        // to the animation manager wrapped in an EndAnimation.
                                        flyingSprite.AddColor(Color.TransparentWhite, 1);
                                        Stage.AnimationManager.AddAnimation(new EndAnimation(flyingSprite, 2));

                                        // The gathered amount is recorded on the product's entry
                                        // rather than on the storage the sprite flew to.
                                        p.Entry.Count++;
                                    }
                                    else
                                        foreach (Listed listed in Stage.Factories.Items)
                                        {
                                            if (listed is Storage)
                                            {
                                                Storage storage = listed as Storage;
                                                // Pending color steps are cleared first, then each
                                                // storage fades to red and back to white to show
                                                // that capacity is full.
                                                storage.Sprites.Colors.Clear();
                                                storage.Sprites.ColorTo(Color.Red, 0.3f);
                                                storage.Sprites.AddColor(Color.White, 0.3f);
                                            }
                                        }
                                }

                                // Cleared whether or not the pickup happened, which stops the 0.5
                                // branch from repeating for the rest of the gather.
                                Target = null;
                            }
                        }
                }
                else if (Gathering.Beginning)
                {
                    Sprites.SetCurrentAnimation(4);
                }
            }
            else if (States.CurrentState == Wandering)
            {
                if (Wandering.Active)
                {
                    // Products are searched only while there is stock and room; otherwise the
                    // gatherer just keeps roaming.
                    if (Stage.Products.Count > 0 && Data.Storage.Capacity > Data.ProductsTotal)
                    {
                            // Takes the first product whose Target slot no other gatherer holds;
                            // if all are claimed, nothing changes and the gatherer keeps
                            // wandering.
                            foreach (Product product in Stage.Products)
                            {
                                bool isTaken = false;
                                foreach (Gatherer gatherer in Stage.Gatherers)
                                    if (gatherer.Target == product && gatherer != this)
                                    {
                                        isTaken = true;
                                        break;
                                    }

                                if (isTaken)
                                    continue;

                                Target = product;
                                States.ChangeState(Walking);
                                break;
                            }

                        // Runs even in the frame the state switched to Walking, so a finished
                        // wander move is replaced with another random one.
                        if (!Sprites.Moving)
                            Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), GatherSpeed);
                    }
                    else
                        if (!Sprites.Moving)
                        {
                            // With nothing to gather, a new random pen point is chosen each time
                            // the previous move ends.
                            Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), GatherSpeed);

                            Sprites.SetCurrentAnimation(2);
                        }
                }
                else if (Wandering.Beginning)
                {
                    Move(new Vector2(BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Left, Layouts.Current.Pen.Rectangle.Right), BaseGame.Random.Next(Layouts.Current.Pen.Rectangle.Top, Layouts.Current.Pen.Rectangle.Bottom)), GatherSpeed);
                    Sprites.SetCurrentAnimation(2);
                }
            }
        }

        public void Move(Vector2 position, float speed)
        {
            // Duration is distance over speed, so a destination at the current position yields a
            // duration of zero.
            float length = Vector2.Distance(Sprites.Position, position);
            float time = length / speed;

            Sprites.MoveTo(position, time);
            // Facing comes from the current position toward the destination, so it is fixed for
            // the whole move.
            RotateSprites(Sprites.Position, position);
        }

        public void RotateSprites(Vector2 from, Vector2 to)
        {
            // Atan2 gives radians in (-π, π], and screen y grows downward, so negative angles
            // point up the screen. Offset (0, -10) gives about -1.57 and frame 0; (10, 10) gives
            // about 0.79 and frame 5; near zero picks frame 6, and angles beyond -2.6 or 2.7 pick
            // frame 2.
            float angle = (float)Math.Atan2(to.Y - from.Y, to.X - from.X);
            if (angle < 0)
            {
                if (angle > -0.3)
                    Sprites.SetSprite(6);
                else
                if (angle > -0.9)
                    Sprites.SetSprite(7);
                else
                    if (angle > -2.1)
                        Sprites.SetSprite(0);
                    else
                        if (angle > -2.6)
                            Sprites.SetSprite(1);
                        else
                            Sprites.SetSprite(2);
            }
            else
            {
                if (angle < 0.3)
                    Sprites.SetSprite(6);
                else
                    if (angle < 0.9)
                        Sprites.SetSprite(5);
                    else
                        if (angle < 2.1)
                            Sprites.SetSprite(4);
                        else
                            if (angle < 2.7)
                                Sprites.SetSprite(3);
                            else
                                Sprites.SetSprite(2);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawing is left entirely to the sprite set, which shows whichever frame
            // RotateSprites last chose.
            Sprites.Draw(spriteBatch);
        }
    }
}
