// Stand-in for the Unity engine (not Unity's code): vectors, a z-only rotation, Mathf and Color.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>
        /// Unsigned degrees between the two; 0 where either is zero.
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths == 0)
            {
                return 0;
            }
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// Only an exact zero length is left as it is here, whereas Unity returns the zero vector
        /// for any length up to 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude == 0 ? this : this * (1 / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// Keeps the z angle only, in degrees: the game is 2D.
    /// </summary>
    public struct Quaternion
    {
        float z;

        public static Quaternion identity => new Quaternion();

        /// <summary>
        /// z in [0, 360).
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0, 0, (z % 360 + 360) % 360);

        /// <summary>
        /// x and y are dropped, unlike Unity, whose Euler turns about all three axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Inverse(Quaternion rotation) => Euler(0, 0, -rotation.z);

        public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.z + b.z);

        /// <summary>
        /// Turns the point counterclockwise about z.
        /// </summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double angle = rotation.z * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Cos(float f) => (float)Math.Cos(f);

        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
