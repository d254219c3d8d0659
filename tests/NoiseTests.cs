using System;
using DalbeNix;
using Xunit;

namespace Tests
{
    public class NoiseTests
    {
        [Fact]
        public void SimplexNoiseFillsTheRangeTheCallersMapAndChangesSmoothly()
        {
            // MainMenu and Stage map -0.347..0.347 to 0..1 and clamp anything beyond.
            Random random = new Random(1);
            float min = 0, max = 0;
            for (int i = 0; i < 200000; i++)
            {
                float v = SimplexNoise.noise((float)random.NextDouble() * 100, (float)random.NextDouble() * 100, (float)random.NextDouble() * 100);
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            Assert.InRange(min, -0.348f, -0.3f);
            Assert.InRange(max, 0.3f, 0.348f);

            // Along the callers' path (one step of 0.01 per frame) the sway moves by small steps.
            float previous = SimplexNoise.noise(0, 1, 1);
            for (int frame = 1; frame < 10000; frame++)
            {
                float v = SimplexNoise.noise(frame * 0.01f, 1, 1);
                Assert.True(Math.Abs(v - previous) < 0.03f);
                previous = v;
            }
        }
    }
}
