// Stand-in for the Unity engine: vectors, rotations, colours, curves, math and random.
using System;
using Numerics = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized => magnitude > 1E-05f ? this * (1 / magnitude) : new Vector3();

    public void Set(float newX, float newY, float newZ) => (x, y, z) = (newX, newY, newZ);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion
{
    private Numerics.Quaternion value;

    public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

    public static Quaternion Euler(Vector3 euler) => new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(euler.y / Mathf.Rad2Deg, euler.x / Mathf.Rad2Deg, euler.z / Mathf.Rad2Deg) };

    public static Quaternion LookRotation(Vector3 forward) => Euler(new Vector3(-(float)Math.Asin(forward.normalized.y) * Mathf.Rad2Deg, (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { value = a.value * b.value };

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        Numerics.Vector3 rotated = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
        return new Vector3(rotated.X, rotated.Y, rotated.Z);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color white => new Color(1, 1, 1, 1);
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

    public static float PerlinNoise(float x, float y)
    {
        int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
        float dx = x - xi, dy = y - yi;
        float bottom = Lerp(Gradient(xi, yi, dx, dy), Gradient(xi + 1, yi, dx - 1, dy), Fade(dx));
        float top = Lerp(Gradient(xi, yi + 1, dx, dy - 1), Gradient(xi + 1, yi + 1, dx - 1, dy - 1), Fade(dx));
        return Clamp((Lerp(bottom, top, Fade(dy)) + 1) / 2, 0, 1);
    }

    private static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

    private static float Gradient(int x, int y, float dx, float dy)
    {
        int corner = (x * 73856093 ^ y * 19349663) >> 4 & 3;
        return ((corner & 1) == 0 ? dx : -dx) + ((corner & 2) == 0 ? dy : -dy);
    }
}

public static class Random
{
    private static System.Random random = new System.Random();

    public static void InitState(int seed)
    {
        random = new System.Random(seed);
    }

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

    /// <summary>
    /// NextDouble stays below 1, so the maximum is never returned, though Unity's float Range
    /// includes it.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
            return point.magnitude > 1 ? insideUnitSphere : point;
        }
    }
}

public struct Keyframe
{
    public float time, value;

    public Keyframe(float time, float value) => (this.time, this.value) = (time, value);
}

public class AnimationCurve
{
    public Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

    /// <summary>
    /// Interpolates in straight lines between keys, where Unity eases along tangents; here keys (0,
    /// 0) and (3, 1) give 0.25 at 0.75, before the first key the first value and from the last key
    /// the last value.
    /// </summary>
    public float Evaluate(float time)
    {
        for (int i = 1; i < keys.Length; i++)
        {
            if (time < keys[i].time)
            {
                return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            }
        }

        return keys[keys.Length - 1].value;
    }
}
