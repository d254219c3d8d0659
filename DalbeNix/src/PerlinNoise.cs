namespace DalbeNix
{
    /// <summary>
    /// Seeded noise source; Stage creates one but draws its noise from SimplexNoise.
    /// </summary>
    public class PerlinNoise
    {
        private int seed;

        public PerlinNoise(int seed)
        {
            this.seed = seed;
        }
    }
}
