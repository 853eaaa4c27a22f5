// A plain stand-in for the Unity engine (its value types, attributes and math), written from what
// the game's scripts call; not the engine.
using System;

namespace UnityEngine;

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

    public static Vector3 zero => new Vector3(0, 0, 0);

    public static Vector3 one => new Vector3(1, 1, 1);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized => magnitude > 1e-5f ? this * (1.0f / magnitude) : zero;

    public void Set(float newX, float newY, float newZ)
    {
        x = newX;
        y = newY;
        z = newZ;
    }

    public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector.normalized * maxLength : vector;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

// Kept but never applied: nothing here rotates.
public struct Quaternion
{
    public static Quaternion identity => default;
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;
}

public struct Rect
{
    public float width;
    public float height;
}

public static class Mathf
{
    public const float PI = (float)Math.PI;

    public static float Cos(float f) => (float)Math.Cos(f);

    public static float Sin(float f) => (float)Math.Sin(f);
}

public enum KeyCode
{
    Escape = 27,
    K = 107,
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type Type;

    public RequireComponent(Type requiredComponent)
    {
        Type = requiredComponent;
    }
}

public sealed class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public sealed class WaitForEndOfFrame
{
}
