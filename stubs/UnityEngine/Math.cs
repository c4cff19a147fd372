// Stand-in for the Unity engine's math types the game's scripts use: vectors, Quaternion.Euler,
// Color, Rect, Bounds, Mathf, and AnimationCurve with Keyframe for CurveExtended.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return ((Vector3)this).ToString();
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { var m = magnitude; return m > 0 ? new Vector3(x / m, y / m, z / m) : new Vector3(); }
        }

        /// <summary>
        /// Prints only x and y, each with one decimal, unlike Unity's Vector3, which also prints z.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", x, y);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// The Euler angles are stored exactly as given, with no x, y, z or w components, unlike
        /// Unity's Quaternion, which holds a unit quaternion and gives eulerAngles back converted
        /// into the 0 to 360 range.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        /// <summary>
        /// A critically damped spring toward target: it closes the gap in about smoothTime without
        /// overshooting; currentVelocity carries the spring's speed from call to call.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            var omega = 2f / Math.Max(0.0001f, smoothTime);
            var dt = Time.deltaTime;
            var change = current - target;
            var decay = (float)Math.Exp(-omega * dt);
            var moved = (change * (1 + omega * dt) + currentVelocity * dt) * decay;
            currentVelocity = (currentVelocity - omega * (currentVelocity * dt + omega * change * dt)) * decay;
            return target + moved;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        private int m_TangentMode;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
            m_TangentMode = 0;
        }
    }

    public class AnimationCurve
    {
        readonly List<Keyframe> points;

        public AnimationCurve(params Keyframe[] keys)
        {
            points = new List<Keyframe>(keys);
        }

        public Keyframe[] keys
        {
            get { return points.ToArray(); }
        }

        public int length
        {
            get { return points.Count; }
        }

        public Keyframe this[int index]
        {
            get { return points[index]; }
        }

        /// <summary>
        /// Replaces the key in place and always returns the same index, without re-sorting by time,
        /// unlike Unity, which keeps keys ordered by time and returns the key's new index.
        /// </summary>
        public int MoveKey(int index, Keyframe key)
        {
            points[index] = key;
            return index;
        }

        /// <summary>Both tangents take the slope between the neighbouring keys.</summary>
        public void SmoothTangents(int index, float weight)
        {
            // The weight argument is ignored here, unlike Unity's SmoothTangents, which uses it to
            // shape the tangents.
            var before = points[Math.Max(0, index - 1)];
            var after = points[Math.Min(points.Count - 1, index + 1)];
            var key = points[index];
            var span = after.time - before.time;
            key.inTangent = key.outTangent = span == 0 ? 0 : (after.value - before.value) / span;
            points[index] = key;
        }
    }
}
