// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// the value types the game computes with, with only the members the game calls.
using System;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One, Two, Three, Four
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public static Vector2 Zero { get { return new Vector2(); } }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static float Distance(Vector2 value1, Vector2 value2)
        {
            float dx = value1.X - value2.X, dy = value1.Y - value2.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static Vector2 Min(Vector2 value1, Vector2 value2)
        {
            return new Vector2(Math.Min(value1.X, value2.X), Math.Min(value1.Y, value2.Y));
        }

        public static Vector2 Max(Vector2 value1, Vector2 value2)
        {
            return new Vector2(Math.Max(value1.X, value2.X), Math.Max(value1.Y, value2.Y));
        }

        /// <summary>
        /// Row vector times matrix, as XNA does: (x, y, 0, 1) * m.
        /// </summary>
        public static Vector2 Transform(Vector2 position, Matrix matrix)
        {
            return new Vector2(position.X * matrix.M11 + position.Y * matrix.M21 + matrix.M41,
                               position.X * matrix.M12 + position.Y * matrix.M22 + matrix.M42);
        }

        public static void Transform(ref Vector2 position, ref Matrix matrix, out Vector2 result)
        {
            result = Transform(position, matrix);
        }

        public static Vector2 operator +(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X + value2.X, value1.Y + value2.Y);
        }

        public static Vector2 operator *(Vector2 value, float scaleFactor)
        {
            return new Vector2(value.X * scaleFactor, value.Y * scaleFactor);
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public static Vector3 Zero { get { return new Vector3(); } }

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Vector2 value, float z)
        {
            X = value.X;
            Y = value.Y;
            Z = z;
        }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        /// <summary>
        /// Internal in this stub; XNA's Vector4 has public constructors.
        /// </summary>
        internal Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }
        public Point Center { get { return new Point(X + Width / 2, Y + Height / 2); } }

        public bool Contains(int x, int y)
        {
            return x >= X && x < X + Width && y >= Y && y < Y + Height;
        }

        public bool Contains(Point value)
        {
            return Contains(value.X, value.Y);
        }
    }

    /// <summary>
    /// A 4x4 matrix used with row vectors (v * M), translation in M41..M43, as in XNA.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>
        /// Internal in this stub; XNA's Matrix.Identity is public.
        /// </summary>
        internal static Matrix Identity
        {
            get { return CreateScale(1f); }
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            Matrix m = Identity;
            m.M41 = position.X;
            m.M42 = position.Y;
            m.M43 = position.Z;
            return m;
        }

        public static Matrix CreateScale(float scale)
        {
            return CreateScale(scale, scale, scale);
        }

        public static Matrix CreateScale(float xScale, float yScale, float zScale)
        {
            Matrix m = new Matrix();
            m.M11 = xScale;
            m.M22 = yScale;
            m.M33 = zScale;
            m.M44 = 1f;
            return m;
        }

        public static Matrix CreateRotationZ(float radians)
        {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M11 = c;
            m.M12 = s;
            m.M21 = -s;
            m.M22 = c;
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i * 4 + j] = x[i * 4] * y[j] + x[i * 4 + 1] * y[4 + j] + x[i * 4 + 2] * y[8 + j] + x[i * 4 + 3] * y[12 + j];
                }
            }
            return FromArray(r);
        }

        /// <summary>
        /// Gauss-Jordan inversion with partial pivoting; a singular matrix gives NaNs, as XNA's does.
        /// </summary>
        public static Matrix Invert(Matrix matrix)
        {
            float[] src = matrix.ToArray();
            double[,] a = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    a[i, j] = src[i * 4 + j];
                }
                a[i, 4 + i] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                {
                    if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
                }
                for (int j = 0; j < 8; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                }
                double d = a[c, c];
                for (int j = 0; j < 8; j++)
                {
                    a[c, j] /= d;
                }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i, c];
                    for (int j = 0; j < 8; j++)
                    {
                        a[i, j] -= f * a[c, j];
                    }
                }
            }
            float[] r = new float[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i * 4 + j] = (float)a[i, 4 + j];
                }
            }
            return FromArray(r);
        }

        float[] ToArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        static Matrix FromArray(float[] r)
        {
            Matrix m;
            m.M11 = r[0]; m.M12 = r[1]; m.M13 = r[2]; m.M14 = r[3];
            m.M21 = r[4]; m.M22 = r[5]; m.M23 = r[6]; m.M24 = r[7];
            m.M31 = r[8]; m.M32 = r[9]; m.M33 = r[10]; m.M34 = r[11];
            m.M41 = r[12]; m.M42 = r[13]; m.M43 = r[14]; m.M44 = r[15];
            return m;
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// A non-premultiplied RGBA colour, one byte a channel (XNA 3.1 keeps it in the Graphics namespace).
    /// </summary>
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            R = ToByte(r);
            G = ToByte(g);
            B = ToByte(b);
            A = ToByte(a);
        }

        static byte ToByte(float value)
        {
            return (byte)(Math.Max(0f, Math.Min(1f, value)) * 255f + 0.5f);
        }

        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color BlanchedAlmond { get { return new Color(255, 235, 205); } }
        public static Color Gold { get { return new Color(255, 215, 0); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color LightBlue { get { return new Color(173, 216, 230); } }
        public static Color LightCoral { get { return new Color(240, 128, 128); } }
        public static Color LightCyan { get { return new Color(224, 255, 255); } }
        public static Color LightGreen { get { return new Color(144, 238, 144); } }
        public static Color Purple { get { return new Color(128, 0, 128); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color SkyBlue { get { return new Color(135, 206, 235); } }
        public static Color TransparentWhite { get { return new Color(255, 255, 255, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }

        public static Color Lerp(Color value1, Color value2, float amount)
        {
            return new Color((byte)(value1.R + (value2.R - value1.R) * amount), (byte)(value1.G + (value2.G - value1.G) * amount),
                             (byte)(value1.B + (value2.B - value1.B) * amount), (byte)(value1.A + (value2.A - value1.A) * amount));
        }

        public Vector3 ToVector3()
        {
            return new Vector3(R / 255f, G / 255f, B / 255f);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f);
        }

        /// <summary>
        /// Internal in this stub; XNA's Color exposes PackedValue publicly.
        /// </summary>
        internal uint PackedValue
        {
            get { return (uint)(A << 24 | R << 16 | G << 8 | B); }
        }

        public static bool operator ==(Color a, Color b)
        {
            return a.PackedValue == b.PackedValue;
        }

        public static bool operator !=(Color a, Color b)
        {
            return a.PackedValue != b.PackedValue;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && (Color)obj == this;
        }

        public override int GetHashCode()
        {
            return (int)PackedValue;
        }
    }
}
