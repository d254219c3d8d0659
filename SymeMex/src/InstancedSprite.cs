/*
 * SpriteInstance holds one copy's position, scale, rotation, colour and depth, and its chained
 * constructors fill omitted values with scale 1, rotation 0, depth 1 and White. InstancedSprite
 * pairs one shared Sprite with a list of these copies. Update is called once for the sprite, and
 * Draw then issues one SpriteBatch.Draw per instance using the sprite's current frame, so it must
 * run between Begin and End.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace SymeMex
{
    /// <summary>
    /// Per-copy placement for an InstancedSprite; colour defaults to White and depth to 1.
    /// </summary>
    public class SpriteInstance
    {
        public Vector2 Position;
        /// <summary>
        /// Multiplied by the entry's current scale when drawn, so 2 with an entry scale of 0.5
        /// draws at size 1.
        /// </summary>
        public float Scale;
        /// <summary>
        /// In radians, turning about the shared Sprite.Origin.
        /// </summary>
        public float Rotation;
        public Color Color;
        /// <summary>
        /// Passed as SpriteBatch layer depth, which XNA expects between 0 and 1.
        /// </summary>
        public float Depth;

        public SpriteInstance(Vector2 position, float scale, float rotation, float depth)
        {
            this.Position = position;
            this.Scale = scale;
            this.Rotation = rotation;
            this.Color = Color.White;
            this.Depth = depth;
        }

        public SpriteInstance(Vector2 position, float scale, float rotation)
            : this(position, scale, rotation, 1.0f)
        { }

        public SpriteInstance(Vector2 position, float scale)
            : this(position, scale, 0.0f)
        { }

        public SpriteInstance(Vector2 position)
            : this(position, 1.0f)
        { }

        /// <summary>
        /// Same defaults as the chain above, but the colour is given by the caller.
        /// </summary>
        public SpriteInstance(Vector2 position, Color color, float scale, float rotation, float depth)
        {
            this.Position = position;
            this.Scale = scale;
            this.Rotation = rotation;
            this.Color = color;
            this.Depth = depth;
        }

        public SpriteInstance(Vector2 position, Color color, float scale, float rotation)
            : this(position, color, scale, rotation, 1.0f)
        { }

        public SpriteInstance(Vector2 position, Color color, float scale)
            : this(position, color, scale, 0.0f)
        { }

        public SpriteInstance(Vector2 position, Color color)
            : this(position, color, 1.0f)
        { }
    }

    /// <summary>
    /// Draws one shared sprite frame once per instance; updating the sprite animates every copy
    /// together.
    /// </summary>
    public class InstancedSprite : FullComponent
    {
        public Sprite Sprite;
        public List<SpriteInstance> Instances = new List<SpriteInstance>();
        public Position Origin = new Position();

        public InstancedSprite(Sprite sprite)
        {
            this.Sprite = sprite;
        }

        public void Update()
        {
            // Called once for all copies, so every instance draws the same frame.
            Sprite.Update();
        }

        public void Draw(SpriteBatch sb)
        {
            // An empty list draws nothing, and instances go out in list order.
            foreach (SpriteInstance instance in Instances)
            {
                // Instance scale is multiplied by the texture entry's scale; the frame, origin and
                // effects are shared by all instances.
                sb.Draw(Sprite.Entry.Texture, instance.Position, Sprite.currentrect.Rectangle, instance.Color, instance.Rotation, Sprite.Origin, instance.Scale * Sprite.Entry.CurrentScale, Sprite.currenteffects, instance.Depth);
            }
        }
    }
}
