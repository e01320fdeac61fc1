// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Bounds, Mathf, Random):
// plain 2D math; rotations are about z only.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        internal float z;
        internal Quaternion(float degrees) { z = ((degrees % 360) + 360) % 360; }
        public static Quaternion identity => new Quaternion(0);
        public Vector3 eulerAngles => new Vector3(0, 0, z);

        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Abs(a.z - b.z);
            return d > 180 ? 360 - d : d;
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.z * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        internal Vector3 min => center - extents;
        internal Vector3 max => center + extents;

        internal bool Overlaps(Bounds o)
        {
            return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int seed { set => source = new System.Random(value); }

        // The max is exclusive, as in the engine.
        public static int Range(int min, int max) => min < max ? source.Next(min, max) : min;

        /// <summary>
        /// NextDouble never reaches 1, so max is never returned. Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
