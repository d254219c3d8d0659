using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DalbeNix;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Textures catalogue loaded from the shipped placeholder content, as Game1.cs loads it.
    /// </summary>
    public class TexturesTests
    {
        /// <summary>
        /// Textures needs a Game for its content managers; it is built once, as in DataModelTests.
        /// </summary>
        public TexturesTests()
        {
            if (BaseGame.Game == null)
            {
                BaseGame.Game = new Microsoft.Xna.Framework.Game();
            }
            if (Textures.Base == null)
            {
                Textures.Init();
            }
            Textures.Base.LoadAll();
        }

        static string Name(TextureEntry entry)
        {
            return entry.Textures[0].Name;
        }

        [Fact]
        public void EveryMemberLoadsAnImageThatHoldsAllItsPoses()
        {
            int count = 0;
            foreach (System.Type type in typeof(Textures).GetNestedTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    object value = field.GetValue(null);
                    Assert.True(value != null, type.Name + "." + field.Name);
                    foreach (TextureEntry entry in value as List<TextureEntry> ?? new List<TextureEntry> { (TextureEntry)value })
                    {
                        count++;
                        Assert.True(entry.Loaded && entry.Texture.Width == entry.Width, Name(entry));
                        Assert.Equal(entry.Posed ? entry.PoseCount : 1, entry.PosesRectangles.Length);
                        foreach (Rect rect in entry.PosesRectangles)
                        {
                            Assert.True(rect.Left >= 0 && rect.Top >= 0 && rect.Right <= entry.Width && rect.Bottom <= entry.Height, Name(entry));
                        }
                        foreach (SpriteAnimation animation in entry.Animations)
                        {
                            Assert.True(animation.Frames.All(f => f >= 0 && f < entry.PosesRectangles.Length), Name(entry));
                        }
                    }
                }
            }
            Assert.True(count > 150);
        }

        [Fact]
        public void TheAnimatedEntriesHaveThePosesAndAnimationsTheirCallersUse()
        {
            // Animal.cs and Gatherer.cs turn through six facings, Butterfly.cs through five, each a
            // walk (or flight) of several poses; the gatherer also plays animations 2 and 4.
            foreach (List<TextureEntry> facings in new[] { Textures.Animals.Chick, Textures.Animals.Sheep, Textures.Animals.Cow,
                Textures.Animals.Hedgehog, Textures.Stage.Butterfly1, Textures.Stage.Butterfly2, Textures.Stage.Butterfly3 })
            {
                Assert.InRange(facings.Count, 5, 6);
                Assert.All(facings, e => Assert.True(e.Posed && e.PosesRectangles.Length > 1, Name(e)));
            }
            Assert.Equal(6, Textures.Animals.Hedgehog.Count);
            Assert.All(Textures.Animals.Hedgehog, e => Assert.True(e.Animations.Count > 4));

            // Factory shows [1] still and plays [0]; Storage plays its own poses.
            foreach (FieldInfo field in typeof(Textures.Factories).GetFields().Where(f => f.FieldType == typeof(List<TextureEntry>)))
            {
                List<TextureEntry> maker = (List<TextureEntry>)field.GetValue(null);
                Assert.True(maker[0].Posed && maker[0].PoseCount > 1 && !maker[1].Posed, field.Name);
            }
            Assert.True(Textures.Factories.Storage.Posed);

            // Plant.cs: animation 1 grows to the middle pose, 3 on to the last, and the hit test reads
            // the padding of every pose.
            foreach (TextureEntry plant in new[] { Textures.Plants.Grass, Textures.Plants.Wheat, Textures.Plants.Corn,
                Textures.Plants.Bamboo, Textures.Plants.SugarBeet, Textures.Plants.Strawberry })
            {
                int poses = plant.PosesRectangles.Length;
                Assert.True(plant.Animations.Count > 4, Name(plant));
                Assert.Equal(poses / 2 - 1, plant.Animations[1].Frames.Last());
                Assert.Equal(poses - 1, plant.Animations[3].Frames.Last());
                Assert.Equal(poses, plant.Paddings.Length);
            }

            // Stage.cs steps the feeder through 20 grass levels; MainMenu.cs and Stage.cs step every
            // flower by the first flower's pose count, and the bushes by their own.
            Assert.Equal(20, Textures.Stage.Food.PosesRectangles.Length);
            TextureEntry[] flowers = typeof(Textures.Stage).GetFields().Where(f => f.Name.Contains("Flower"))
                .Select(f => (TextureEntry)f.GetValue(null)).ToArray();
            Assert.Equal(12, flowers.Length);
            Assert.All(flowers, f => Assert.Equal(8, f.PosesRectangles.Length));
            Assert.All(new[] { Textures.Stage.SummerBush, Textures.Stage.AutumnBush, Textures.Stage.WinterBush, Textures.Stage.SpringBush },
                b => Assert.True(b.PosesRectangles.Length > 1));
        }
    }
}
