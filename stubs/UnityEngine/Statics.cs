// A plain stand-in for the Unity engine's values and static services.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public struct Quaternion { }

    public enum KeyCode { Escape = 27 }

    public static class Random
    {
        static System.Random random = new System.Random();

        // Floats include both bounds; ints leave out max.
        public static float Range(float min, float max) => min + random.Next(0x1000001) / (float)0x1000000 * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        // A fixed step that a float holds exactly, so whole seconds fall on whole frames.
        public static float deltaTime = 0.0625f;
        public static float time => Host.frames * deltaTime;
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    // Keeps ints as "key=value" lines in a small file in the working folder.
    public static class PlayerPrefs
    {
        public const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
