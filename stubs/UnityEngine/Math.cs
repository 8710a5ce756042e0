// Stand-in for the Unity engine: Vector2, Vector3, Quaternion, Color, Mathf, Random, Rect.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 right => new Vector2(1, 0);

        public float sqrMagnitude => x * x + y * y;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
        public override int GetHashCode() => HashCode.Combine(x, y);
        /// <summary>
        /// This stub writes "x=1 y=2.5", unlike Unity, whose Vector2 gives a parenthesised,
        /// comma-separated pair with fixed decimals.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "x={0:0.###} y={1:0.###}", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        internal static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector3(x / m, y / m, z / m) : zero; } }

        public static Vector3 Cross(Vector3 a, Vector3 b) => from(N.Vector3.Cross(a.num, b.num));

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal N.Vector3 num => new N.Vector3(x, y, z);
        internal static Vector3 from(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        /// <summary>
        /// This stub writes "x=1 y=2 z=3", unlike Unity, whose Vector3 gives a parenthesised,
        /// comma-separated triple with fixed decimals.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "x={0:0.###} y={1:0.###} z={2:0.###}", x, y, z);
    }

    public struct Quaternion
    {
        internal float x, y, z, w;
        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.from(N.Vector3.Transform(v.num, q.num));

        internal N.Quaternion num => new N.Quaternion(x, y, z, w);
        internal static Quaternion from(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        /// <summary>The rotation that turns direction a onto direction b.</summary>
        internal static Quaternion fromTo(Vector3 a, Vector3 b)
        {
            var u = N.Vector3.Normalize(a.num);
            var v = N.Vector3.Normalize(b.num);
            float dot = N.Vector3.Dot(u, v);
            if (dot < -0.99999f)
            {
                // Half a turn about an axis across u (the z axis when u lies in the xy plane).
                var axis = N.Vector3.Cross(u, N.Vector3.UnitY);
                if (axis.LengthSquared() < 1e-6f) axis = N.Vector3.Cross(u, N.Vector3.UnitX);
                return from(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), MathF.PI));
            }
            var c = N.Vector3.Cross(u, v);
            return from(N.Quaternion.Normalize(new N.Quaternion(c, 1 + dot)));
        }

        /// <summary>The rotation whose forward (z) is forward and whose up is as close to up as possible.</summary>
        internal static Quaternion lookRotation(Vector3 forward, Vector3 up)
        {
            var f = N.Vector3.Normalize(forward.num);
            var r = N.Vector3.Cross(up.num, f);
            if (r.LengthSquared() < 1e-8f) return fromTo(Vector3.forward, forward);
            r = N.Vector3.Normalize(r);
            var u = N.Vector3.Cross(f, r);
            var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return from(N.Quaternion.CreateFromRotationMatrix(m));
        }
    }

    public struct Color
    {
        public float r, g, b;
        internal float a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
        internal static Color black => new Color(0, 0, 0, 1);

        public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();
        /// <summary>Max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public struct Rect
    {
        internal float width, height;
        /// <summary>
        /// x and y are dropped in this stub and only width and height are held, unlike Unity's
        /// Rect, which keeps its position too.
        /// </summary>
        public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
    }
}
