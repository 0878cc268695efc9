// Stand-in for the Unity engine's small services and value types: PlayerPrefs, Random, Mathf,
// vectors, Debug, audio, camera and contacts. Audio plays nothing; physics is not simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Keeps the values in a file from now on, reading what it holds already.</summary>
        public static void Open(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (var f in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[2];
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        /// <summary>
        /// Every SetInt, SetString and DeleteAll rewrites the whole file at once, where Unity
        /// writes to disk on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The upper bound is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Kept as Euler angles in degrees: nothing here composes rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Play is empty: no sound plays, unlike Unity.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Component
    {
        public float farClipPlane = 1000;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
    }
}
