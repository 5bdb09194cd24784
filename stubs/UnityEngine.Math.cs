// Stand-in for Unity's math types (UnityEngine): Vector3, Quaternion, Color and Mathf, with only the
// operations the scripts and the host use.
using System;

namespace UnityEngine;

/// <summary>
/// Equality here is the record struct's exact comparison of components, unlike Unity, whose == on
/// Vector3 counts nearly equal vectors as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// A zero vector gives NaN components in this stub, unlike Unity, which returns the zero vector
    /// when the magnitude is below a small epsilon.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

/// <summary>A unit rotation; Euler angles in degrees, applied z, then x, then y, as Unity does.</summary>
public record struct Quaternion(float x, float y, float z, float w)
{
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

    private static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        double half = degrees * Math.PI / 360;
        float s = (float)Math.Sin(half);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
    }

    /// <summary>Each angle read back in [0, 360).</summary>
    public Vector3 eulerAngles => new Vector3(
        Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
        Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

    private static float Degrees(double radians)
    {
        float d = (float)(radians * 180 / Math.PI) % 360;
        return d < 0 ? d + 360 : d;
    }

    internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
        return new Vector3(r.x, r.y, r.z);
    }
}

public record struct Color(float r, float g, float b, float a);

public static class Mathf
{
    public const float PI = (float)Math.PI;

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

    /// <summary>Below min gives min, else above max gives max; never throws when min &gt; max.</summary>
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

    public static float Abs(float f) => Math.Abs(f);
}
