// Stand-in for the Unity engine, no part of the game: vectors, rotations, colours and numbers.
namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public Vector3(float x, float y) : this(x, y, 0f) { }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }
    public void Normalize() => this = normalized;

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Quaternion {
    public float x, y, z, w;
    public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

    // Degrees about z, then x, then y, as Unity turns them.
    public static Quaternion Euler(float x, float y, float z) {
        float r = Mathf.PI / 360f;
        float cx = Mathf.Cos(x * r), sx = Mathf.Sin(x * r), cy = Mathf.Cos(y * r), sy = Mathf.Sin(y * r), cz = Mathf.Cos(z * r), sz = Mathf.Sin(z * r);
        return new Quaternion {
            x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz,
            z = cy * cx * sz - sy * sx * cz, w = cy * cx * cz + sy * sx * sz };
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1f);

    public static Color Lerp(Color a, Color b, float t) {
        t = Mathf.Clamp01(t);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t) { a = a.a + (b.a - a.a) * t };
    }
}

public static class Mathf {
    public const float PI = (float)System.Math.PI;
    public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
    public static float Sin(float f) => (float)System.Math.Sin(f);
    public static float Cos(float f) => (float)System.Math.Cos(f);
    public static float Abs(float f) => System.Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    internal static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    // Gradient noise on a unit grid, smooth, in 0..1, the same for the same point.
    public static float PerlinNoise(float x, float y) {
        // Values at a given point differ from Unity's own noise, so anything driven by it moves
        // otherwise than in a Unity run.
        int ix = (int)System.Math.Floor(x), iy = (int)System.Math.Floor(y);
        float fx = x - ix, fy = y - iy, u = Fade(fx), v = Fade(fy);
        float bottom = Lerp(Gradient(ix, iy, fx, fy), Gradient(ix + 1, iy, fx - 1f, fy), u);
        float top = Lerp(Gradient(ix, iy + 1, fx, fy - 1f), Gradient(ix + 1, iy + 1, fx - 1f, fy - 1f), u);
        return (Lerp(bottom, top, v) + 1f) * 0.5f;
    }

    static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

    static float Gradient(int ix, int iy, float dx, float dy) {
        int h = unchecked(ix * 374761393 + iy * 668265263);
        h = unchecked((h ^ (h >> 13)) * 1274126177);
        return ((h & 1) == 0 ? dx : -dx) + ((h & 2) == 0 ? dy : -dy);
    }
}

public static class Random {
    static System.Random random = new System.Random();
    public static float value => (float)random.NextDouble();
    /// <summary>
    /// NextDouble never reaches 1, so max itself is never returned, unlike Unity, whose float Range
    /// can return max.
    /// </summary>
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
}
