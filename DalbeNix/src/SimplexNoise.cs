using System;

namespace DalbeNix
{
    /// <summary>
    /// 3D simplex noise. The output stays within about -0.347..0.347, the range the callers shift
    /// and scale to 0..1.
    /// </summary>
    public static class SimplexNoise
    {
        const float F3 = 1f / 3f, G3 = 1f / 6f;
        // The sum of the four corners peaks near ±0.0306; this brings the peaks to about ±0.347.
        const float Scale = 11.34f;

        // A fixed shuffle of 0..255, repeated once so that sums of indexes need no wrapping.
        static readonly int[] perm = MakePermutation();

        static int[] MakePermutation()
        {
            int[] p = new int[512];
            Random random = new Random(0);
            for (int i = 0; i < 256; i++) p[i] = i;
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int t = p[i]; p[i] = p[j]; p[j] = t;
            }
            Array.Copy(p, 0, p, 256, 256);
            return p;
        }

        public static float noise(float x, float y, float z)
        {
            // Skews the input onto the grid of cubes, each split into six tetrahedra (simplices).
            float s = (x + y + z) * F3;
            int i = (int)Math.Floor(x + s), j = (int)Math.Floor(y + s), k = (int)Math.Floor(z + s);
            float t = (i + j + k) * G3;
            float x0 = x - (i - t), y0 = y - (j - t), z0 = z - (k - t);

            // The order of the offsets inside the cube picks the simplex and its middle corners.
            int i1, j1, k1, i2, j2, k2;
            if (x0 >= y0)
            {
                if (y0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
                else if (x0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 0; k2 = 1; }
                else { i1 = 0; j1 = 0; k1 = 1; i2 = 1; j2 = 0; k2 = 1; }
            }
            else
            {
                if (y0 < z0) { i1 = 0; j1 = 0; k1 = 1; i2 = 0; j2 = 1; k2 = 1; }
                else if (x0 < z0) { i1 = 0; j1 = 1; k1 = 0; i2 = 0; j2 = 1; k2 = 1; }
                else { i1 = 0; j1 = 1; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
            }

            int ii = i & 255, jj = j & 255, kk = k & 255;
            float n = Corner(x0, y0, z0, perm[ii + perm[jj + perm[kk]]])
                    + Corner(x0 - i1 + G3, y0 - j1 + G3, z0 - k1 + G3, perm[ii + i1 + perm[jj + j1 + perm[kk + k1]]])
                    + Corner(x0 - i2 + 2 * G3, y0 - j2 + 2 * G3, z0 - k2 + 2 * G3, perm[ii + i2 + perm[jj + j2 + perm[kk + k2]]])
                    + Corner(x0 - 1 + 3 * G3, y0 - 1 + 3 * G3, z0 - 1 + 3 * G3, perm[ii + 1 + perm[jj + 1 + perm[kk + 1]]]);
            return Scale * n;
        }

        // One corner's share: its gradient dotted with the offset, faded out by (0.6 - r²)^4.
        static float Corner(float x, float y, float z, int hash)
        {
            float t = 0.6f - x * x - y * y - z * z;
            if (t < 0) return 0;
            // The low four bits pick one of the twelve cube-edge gradients (four repeat).
            int h = hash & 15;
            float u = h < 8 ? x : y;
            float v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
            t *= t;
            return t * t * (((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v));
        }
    }
}
