// Stand-in for the engine's (UnityEngine) device and platform services: application and scene
// loading, screen, input, on-screen keyboard, saved settings, console output and time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath = Path.Combine(AppContext.BaseDirectory, "PlayerData");

        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { World.RequestLoad(name); }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
            // Only prints and records the address; nothing is opened.
            Engine.OpenedURLs.Add(url);
        }

        public static void Quit()
        {
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Set by the host between frames; presses last one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static DeviceOrientation deviceOrientation;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>
        /// Only button 0, the left button, can be pressed here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Clear()
        {
            keys.Clear();
            touches.Clear();
            mouseDown = false;
        }
    }

    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard last;

        public string text;
        /// <summary>Set by the host when the player confirms.</summary>
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            last = new TouchScreenKeyboard { text = text };
            return last;
        }
    }

    /// <summary>Kept in memory, written by Save to a file in persistentDataPath and read back from it on first use.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and they reach the file only through Save, while Unity also writes
        /// its prefs when the application quits.
        /// </summary>
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int split = line.LastIndexOf('=');
                        if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }

        internal static void Forget() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            // Unlike Unity, each error is also added to Engine.Errors.
            Engine.Errors.Add(Convert.ToString(message));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
