// Stand-in for the Unity engine: input, device values and saved preferences. The host sets keys,
// tilt, gyroscope, platform and screen size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyCode[]> axes = new Dictionary<string, KeyCode[]>
        {
            ["Horizontal"] = new[] { KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow },
            ["Vertical"] = new[] { KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow },
        };

        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        /// <summary>Host: presses or releases a key or mouse button; a press is down for the next frame
        /// only.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed)
                held.Remove(key);
            else if (held.Add(key))
                down.Add(key);
        }

        internal static void EndFrame() => down.Clear();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>-1, 0 or 1 from the axis's keys, with no smoothing.</summary>
        public static float GetAxis(string axisName)
        {
            KeyCode[] k = axes[axisName];
            return (GetKey(k[0]) || GetKey(k[1]) ? 1 : 0) - (GetKey(k[2]) || GetKey(k[3]) ? 1 : 0);
        }
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Application
    {
        public static bool isMobilePlatform { get; set; }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }

    /// <summary>Kept in the file that the host names, one "key=value" a line; in memory when none is
    /// named.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>Host: reads the preferences from this file and keeps them there; null keeps them in
        /// memory only, starting empty.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
