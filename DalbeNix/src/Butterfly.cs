/*
 * Runs a decorative butterfly that enters from outside the stage, wanders between random points
 * inside it, then flies back out and removes itself from the stage's butterfly list. The
 * constructor picks one of three texture sets, builds eight direction frames, places the sprite
 * 100 units past a random edge and starts the first move. Update has to be called every frame: it
 * advances the sprite, chooses a new target whenever a move ends, and starts the exit once the
 * stay time runs out or rain or snow begins. Move turns a speed into a move duration, and
 * RotateSprites picks the frame that faces the direction of travel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SymeMex;

namespace DalbeNix
{
    public class Butterfly
    {
        Stage Stage;
        public bool Leaving = false;
        public float StartTime;
        public MultipleSprite Sprites = new MultipleSprite(9);
        /// <summary>
        /// Stay length, compared against elapsed AnimationManager.Current; the constructor replaces
        /// this default with 30 to 59.
        /// </summary>
        public float Time = 60;        

        public Butterfly( Stage stage )
        {
            Stage = stage;

            List<TextureEntry> list;

            // The upper bound of Next is exclusive, so this yields 1, 2 or 3, one per texture set.
            int variant = BaseGame.Random.Next(1, 4);

            if (variant == 1)
            { list = Textures.Stage.Butterfly1; }
            else if (variant == 2)
            { list = Textures.Stage.Butterfly2; }
            else
            { list = Textures.Stage.Butterfly3; }

            Sprites = new MultipleSprite(9, stage.AnimationManager);
            // Frames 0 to 4 use list entries 0 to 4 directly; frames 5 to 7 reuse entries 3, 2 and
            // 1 flipped horizontally to give the mirrored headings. Slot 8 is never filled here.
            Sprites.Sprites[0] = new Sprite(list[0]);
            Sprites.Sprites[1] = new Sprite(list[1]);
            Sprites.Sprites[2] = new Sprite(list[2]);
            Sprites.Sprites[3] = new Sprite(list[3]);
            Sprites.Sprites[4] = new Sprite(list[4]);
            Sprites.Sprites[5] = new Sprite(list[3]);
            Sprites.Sprites[5].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.Sprites[6] = new Sprite(list[2]);
            Sprites.Sprites[6].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.Sprites[7] = new Sprite(list[1]);
            Sprites.Sprites[7].currenteffects = SpriteEffects.FlipHorizontally;
            Sprites.SetSprite(0);

            Sprites.Position = new Vector2(0, 0);

            Sprites.Update();

            // 0 to 3 select the left, top, right or bottom edge, offset 100 units outward so the
            // butterfly starts off the stage.
            int j = BaseGame.Random.Next(0, 4);
            if (j == 0)
            {
                Sprites.Position = new Vector2(Stage.Rectangle.Left - 100, Stage.Rectangle.Height * (float)BaseGame.Random.NextDouble());
            }
            else if (j == 1)
            {
                Sprites.Position = new Vector2(Stage.Rectangle.Width * (float)BaseGame.Random.NextDouble(), Stage.Rectangle.Top - 100);
            }
            else if (j == 2)
            {
                Sprites.Position = new Vector2(Stage.Rectangle.Right + 100, Stage.Rectangle.Height * (float)BaseGame.Random.NextDouble());
            }
            else
            {
                Sprites.Position = new Vector2(Stage.Rectangle.Width * (float)BaseGame.Random.NextDouble(), Stage.Rectangle.Bottom + 100);
            }

            // Position is set before this call because Move measures distance and heading from it.
            Move(
                new Vector2(
                    BaseGame.Random.Next(Stage.Rectangle.Rectangle.Left, Stage.Rectangle.Rectangle.Right),
                    BaseGame.Random.Next(Stage.Rectangle.Rectangle.Top, Stage.Rectangle.Rectangle.Bottom)), 200);

            StartTime = stage.AnimationManager.Current;

            Time = BaseGame.Random.Next(30, 60);
        }

        public void Update()
        {
            Sprites.Update();

            // A leaving butterfly is removed only once its exit move has finished.
            if (Leaving && (!Sprites.Moving))
            {
                Stage.Butterflies.Remove(this);                
            }
            else if (!Sprites.Moving)
            {
                // A staying butterfly gets a fresh random target inside the stage each time a move
                // finishes, so it keeps wandering.
                Move(
                    new Vector2(
                        BaseGame.Random.Next(Stage.Rectangle.Rectangle.Left, Stage.Rectangle.Rectangle.Right),
                        BaseGame.Random.Next(Stage.Rectangle.Rectangle.Top, Stage.Rectangle.Rectangle.Bottom)), 200);
            }

            if (!Leaving)
            {
                // Rain or snow cuts the stay short. Leaving is set only once, so the exit target is
                // chosen once and then kept.
                if ((Stage.AnimationManager.Current - StartTime > Time) || Stage.Rain.Raining || Stage.Snow.Snowing)
                {
                    Leaving = true;

                    // Uses the same edge choice as the constructor, so the butterfly exits 100
                    // units beyond a random side.
                    int i = BaseGame.Random.Next(0, 4);
                    if (i == 0)
                    {
                        Move(new Vector2(Stage.Rectangle.Left - 100, Stage.Rectangle.Height * (float)BaseGame.Random.NextDouble()), 200);
                    }
                    else if (i == 1)
                    {
                        Move(new Vector2(Stage.Rectangle.Width * (float)BaseGame.Random.NextDouble(), Stage.Rectangle.Top - 100), 200);
                    }
                    else if (i == 2)
                    {
                        Move(new Vector2(Stage.Rectangle.Right + 100, Stage.Rectangle.Height * (float)BaseGame.Random.NextDouble()), 200);
                    }
                    else
                    {
                        Move(new Vector2(Stage.Rectangle.Width * (float)BaseGame.Random.NextDouble(), Stage.Rectangle.Bottom + 100), 200);
                    }
                }
            }
        }

        public void Move(Vector2 position, float speed)
        {
            // On the Low layout, speed is scaled by 2/2.8125 (about 0.711), so 200 becomes about
            // 142.
            if (Layouts.Current == Layouts.Low)
            { speed *= ( 2.0f / 2.8125f); }

            var distance = Vector2.Distance(Sprites.Position, position);
            // Duration is distance over speed; for example, 400 units at 200 gives 2. A target
            // equal to the current position gives 0.
            var time = distance / speed;
            Sprites.MoveTo(position, time);

            RotateSprites(Sprites.Position, position);
        }

        public void RotateSprites(Vector2 from, Vector2 to)
        {
            // Atan2 returns radians in (-π, π], with 0 pointing right. Since screen y grows
            // downward, negative angles head up the screen.
            float rotation = (float)Math.Atan2(to.Y - from.Y, to.X - from.X);

            if( rotation < 0 )
            {
                // Upward headings: within 0.3 of horizontal uses frame 6, then 7, then 0 for steep
                // climbs, then 1, then 2 near π. For example, straight up is about -1.57, which
                // gives frame 0.
                if (rotation > -(0.3))
                {
                    Sprites.SetSprite(6);
                }
                else if (rotation > -(0.9))
                {
                    Sprites.SetSprite(7);
                }
                else if (rotation > -(2.1))
                {
                    Sprites.SetSprite(0);
                }
                else if (rotation > -(2.6))
                {
                    Sprites.SetSprite(1);
                }
                else
                {
                    Sprites.SetSprite(2);
                }
            }
            else
            {
                // Downward headings, including exactly 0: frame 6 below 0.3, then 5, 4 and 3, and
                // frame 2 from 2.7 up. For example, 1.0 gives frame 4.
                if (rotation < (0.3))
                {
                    Sprites.SetSprite(6);
                }
                else if (rotation < (0.9))
                {
                    Sprites.SetSprite(5);
                }
                else if (rotation < (2.1))
                {
                    Sprites.SetSprite(4);
                }
                else if (rotation < (2.7))
                {
                    Sprites.SetSprite(3);
                }                
                else
                {
                    Sprites.SetSprite(2);
                }
            }
        }

        /// <summary>
        /// Draws the sprite group using the position and frame set by Update and RotateSprites.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            Sprites.Draw(spriteBatch);
        }
    }
}
