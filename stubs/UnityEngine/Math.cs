// Stand-in for the Unity engine (not the engine itself): the plain data types and maths that the
// scripts in src/ call, kept to what they use.
using System;

namespace UnityEngine {

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

    public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
}

public struct Quaternion {
    public float x, y, z, w;

    internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    internal static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                              a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                              a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                              a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(r.x, r.y, r.z);
    }

    internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    internal static Quaternion AngleAxis(float angle, Vector3 axis) {
        float len = Mathf.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
        float half = angle * (float)Math.PI / 360f;
        float s = (float)Math.Sin(half) / len;
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
    }

    // The rotation that turns +z towards the direction, keeping y up: a yaw, then a pitch.
    internal static Quaternion LookRotation(Vector3 d) {
        float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
        float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
        return AngleAxis(yaw, new Vector3(0, 1, 0)) * AngleAxis(pitch, new Vector3(1, 0, 0));
    }
}

public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) {
        this.x = x; this.y = y; this.width = width; this.height = height;
    }

    internal bool Contains(float px, float py) {
        return px >= x && px < x + width && py >= y && py < y + height;
    }
}

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct LayerMask {
    public int value;
}

public struct Ray {
    // Always straight down from the camera's height to the board point below it.
    public Vector3 origin;

    /// <summary>
    /// Takes only the origin and has no direction, unlike Unity's Ray, which is built from an
    /// origin and a direction.
    /// </summary>
    public Ray(Vector3 origin) { this.origin = origin; }
}

public struct RaycastHit {
    public Collider collider;
}

/// <summary>
/// MiddleCenter is the only value and so the default, which means a new GUIStyle starts centred
/// here, while Unity's starts at UpperLeft.
/// </summary>
public enum TextAnchor { MiddleCenter }

public enum KeyCode { None, Escape }

public static class Mathf {
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
}

public static class Random {
    private static System.Random random = new System.Random();

    // As in the engine, the upper bound is left out.
    public static int Range(int min, int max) { return random.Next(min, max); }
}

}
