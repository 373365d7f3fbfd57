/*
 * Stand-in for the Unity engine's services (UnityEngine): time, input and screen that the host
 * sets, resources read from the game's Resources folder (a blank placeholder for any asset that is
 * not there), player prefs kept in a file outside the repository, the application and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// An unknown button name gives false here, unlike Unity, which throws an ArgumentException for
    /// a button not set up in its input manager.
    /// </summary>
    public static class Time
    {
        private static double elapsed;

        public static float time
        {
            get { return (float)elapsed; }
        }

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float unscaledDelta)
        {
            frameCount++;
            deltaTime = unscaledDelta * timeScale;
            elapsed += deltaTime;
        }

        internal static void Reset()
        {
            elapsed = 0;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }

        static Time()
        {
            Reset();
        }
    }

    /// <summary>Buttons and keys are down for the one step after the host presses them; axes hold until changed.</summary>
    public static class Input
    {
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        private static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An unknown axis gives 0 here, where Unity throws for an axis that is not set up.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static void PressButton(string buttonName)
        {
            buttonsDown.Add(buttonName);
        }

        public static void PressKey(string name)
        {
            keysDown.Add(name);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            keysDown.Clear();
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; }

        public static int height { get; private set; }

        public static bool fullScreen { get; private set; }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The size changes at once here, whereas Unity applies a resolution change when the
            // current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        static Screen()
        {
            SetResolution(1024, 768, false);
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool hasQuit { get; internal set; }

        public static void OpenURL(string url)
        {
            // Only writes the link to the console; Unity opens it in the system's browser.
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only sets the flag, whereas Unity closes a built player.
            hasQuit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The game's Resources folder, copied beside the game's assembly by the build.</summary>
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset) && (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(asset)))
            {
                return asset;
            }

            var type = systemTypeInstance ?? typeof(GameObject);

            var key = path + "|" + type.Name;
            if (!assets.TryGetValue(key, out asset))
            {
                // Unity's Load gives null for a path that holds no asset.
                asset = LoadText(path, systemTypeInstance) ?? Placeholder(path, type);
                assets[key] = asset;
            }

            return asset;
        }

        /// <summary>Puts an asset that the host composed at a path, as the engine's asset database would hold it.</summary>
        public static void Add(string path, Object asset)
        {
            var gameObject = asset as GameObject;
            if (gameObject != null)
            {
                Engine.MakeAsset(gameObject);
            }

            assets[path] = asset;
        }

        internal static void Reset()
        {
            assets.Clear();
        }

        private static TextAsset LoadText(string path, Type type)
        {
            if (type != null && type != typeof(TextAsset))
            {
                return null;
            }

            var directory = Path.GetDirectoryName(Path.Combine(folder, path));
            var file = Directory.Exists(directory)
                ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        private static Object Placeholder(string path, Type type)
        {
            if (type == typeof(GameObject))
            {
                var gameObject = new GameObject(Path.GetFileName(path));
                Engine.MakeAsset(gameObject);
                return gameObject;
            }

            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
    }

    /// <summary>Keeps its strings in a file outside the repository, so that they outlive the program.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        public static string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "Project01",
            "PlayerPrefs.json");

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Written to disk on every set here; Unity writes player prefs on quit or on
            // PlayerPrefs.Save.
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            values = null;
        }

        internal static void Reload()
        {
            values = null;
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                return values ?? (values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>());
            }
        }
    }
}
