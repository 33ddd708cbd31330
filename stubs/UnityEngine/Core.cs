// Stand-in for Unity's static services: Time (a fixed frame of 1/60 s), Random (Unity's ranges),
// PlayerPrefs (in memory, written to a file by Save and read back at the first use), Debug (lines
// the host prints), Input (touches the host hands in), Resources (a Sprite per file of a folder),
// LayerMask and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                        foreach (var line in System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        internal static void Unload() => values = null;

        /// <summary>Every key with its value, for the host's "prefs" command.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All() => Values.OrderBy(p => p.Key, StringComparer.Ordinal);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save() => System.IO.File.WriteAllLines(File, Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void LogError(object message) => Engine.Write("Error: " + Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Length;
        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    public static class Resources
    {
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Types other than Sprite give an empty array here, while Unity's LoadAll returns
            // assets of any requested type.
            if (!Directory.Exists(folder) || systemTypeInstance != typeof(Sprite)) return new Object[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class LayerMask
    {
        static readonly List<string> builtIn = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> user = new List<string>();

        public static int NameToLayer(string layerName)
        {
            if (builtIn.Contains(layerName) && layerName != "") return builtIn.IndexOf(layerName);
            // An unknown name is added as layer 8 or higher, where Unity returns -1 for an
            // undefined layer.
            if (!user.Contains(layerName)) user.Add(layerName);
            return 8 + user.IndexOf(layerName);
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }
}
