// Stand-in for Unity's value types, time, input, randomness, logging, settings and small components:
// a plain replacement so that the project's scripts run outside Unity. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    /// <summary>A rotation kept as its Euler angles in degrees, each in [0, 360).</summary>
    public struct Quaternion
    {
        /// <summary>
        /// Unlike Unity's Quaternion, which holds a unit quaternion and can report a different but
        /// equal triple from eulerAngles, this stub returns the angles given to Euler, only wrapped
        /// into [0, 360), and offers no product to combine rotations.
        /// </summary>
        Vector3 angles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { angles = new Vector3(Mathf.Repeat(x, 360), Mathf.Repeat(y, 360), Mathf.Repeat(z, 360)) };
        }
        public Vector3 eulerAngles { get { return angles; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
    }

    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get { return StandIn.delta; } }
        public static float unscaledDeltaTime { get { return StandIn.unscaledDelta; } }
        public static float realtimeSinceStartup { get { return (float)StandIn.realTime; } }
        public static float timeScale { get { return StandIn.timeScale; } set { StandIn.timeScale = value; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>An int in [min, max); max is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>A float in [min, max]; max is included.</summary>
        public static float Range(float min, float max) { return min + (float)(random.Next(0, 1000001) / 1000000.0) * (max - min); }
    }

    public static class Debug
    {
        /// <summary>Every line logged since the engine started afresh, for readers of the run.</summary>
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { Write(Convert.ToString(message)); }
        public static void LogError(object message) { Write("错误: " + message); }
        /// <summary>
        /// Unlike Unity, which sends messages to its own console and log file, this stub prints to
        /// standard output and also keeps every line in lines until a caller clears it.
        /// </summary>
        static void Write(string s)
        {
            lines.Add(s);
            Console.WriteLine(s);
        }
    }

    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>
    /// Only the single key that StandIn holds for the frame reads as pressed, unlike Unity, where
    /// several keys can go down in one frame.
    /// </summary>
    public static class Input
    {
        /// <summary>True during the frame that the key is pressed in.</summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && StandIn.key == key; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>Asks the frame loop to end; OnApplicationQuit follows there.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Unlike Unity's Quit, which ends the player, this only sets a flag, and the code
            // after the call keeps running.
            StandIn.quitRequested = true;
        }
    }

    /// <summary>Settings kept in memory and, when path is set, in that file (one "i|s key value" line each, tab-separated).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Reads the settings of the file, which later saves write; null keeps them in memory only.</summary>
        public static void Load(string file)
        {
            values.Clear();
            path = file;
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save()
        {
            if (path != null)
                File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    /// <summary>
    /// Unity makes sprites from textures through Sprite.Create; this stub's sprite holds only a
    /// name and no image.
    /// </summary>
    public class Sprite : Object
    {
        /// <summary>A blank placeholder named after what it shows.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How often Play was called.</summary>
        public int plays;
        /// <summary>
        /// Only counts calls here; no sound is played, unlike Unity's AudioSource.
        /// </summary>
        public void Play() { plays++; }
    }

    public class ParticleSystem : Component { }
    public class ParticleRenderer : Component { public int sortingOrder; }
    public class FixedJoint2D : Behaviour { public float breakForce = float.PositiveInfinity; }
}
