// Stand-in for Unity's value types: plain fields, only the members the scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // Turns from toward to by at most maxDegreesDelta degrees, along the shortest arc.
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            N.Quaternion a = new N.Quaternion(from.x, from.y, from.z, from.w), b = new N.Quaternion(to.x, to.y, to.z, to.w);
            float angle = MathF.Acos(MathF.Min(MathF.Abs(N.Quaternion.Dot(a, b)), 1f)) * 360f / MathF.PI;
            N.Quaternion q = angle == 0f ? b : N.Quaternion.Slerp(a, b, MathF.Min(1f, maxDegreesDelta / angle));
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}
