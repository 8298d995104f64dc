// Stand-in for Unity's runtime services: Time, Debug, Input, PlayerPrefs, Application, Screen, QualitySettings,
// Cursor, Resources, LayerMask, Physics, and the script attributes. The data folder is read from the
// environment variable DRIFT_DATA_DIR (default: a "Driftkhana" folder in the user's local application data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        // Where log lines go (stand-in only); errors are also kept in Engine.Errors.
        public static TextWriter output = Console.Out;

        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { output.WriteLine(message); }
        public static void Log(object message, Object context) { output.WriteLine(message); }
        public static void LogWarning(object message) { output.WriteLine("Warning: " + message); }

        public static void LogError(object message)
        {
            Engine.Errors.Add(Convert.ToString(message));
            output.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception) { LogError(exception.ToString()); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Escape,
        Space,
        Z
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedSinceFrame = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();

        // Stand-in only: the host or a test presses and releases keys between frames.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressedSinceFrame.Add(key);
            }
            else if (!down)
            {
                held.Remove(key);
            }
        }

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return downThisFrame.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downThisFrame.Contains(key); }

        public static void ResetInputAxes()
        {
            held.Clear();
            downThisFrame.Clear();
        }

        internal static void BeginFrame()
        {
            downThisFrame.Clear();
            downThisFrame.UnionWith(pressedSinceFrame);
            pressedSinceFrame.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressedSinceFrame.Clear();
            downThisFrame.Clear();
        }
    }

    // Values live in memory; Save() writes them to PlayerPrefs.json in the data folder, read back on first use.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom)))
                        {
                            string kind = pair.Value[0].GetString();
                            JsonElement v = pair.Value[1];
                            values[pair.Key] = kind == "i" ? v.GetInt32() : kind == "f" ? v.GetSingle() : (object)v.GetString();
                        }
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Dictionary<string, object[]> stored = new Dictionary<string, object[]>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                stored[pair.Key] = new object[] { pair.Value is int ? "i" : pair.Value is float ? "f" : "s", pair.Value };
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
        }

        internal static void Forget() { values = null; }
    }

    public static class Application
    {
        // Stand-in only: what the game asked of the player.
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DRIFT_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Driftkhana");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        // As the player does on quitting: OnApplicationQuit to every script, then the preferences are written.
        public static void Quit()
        {
            quitRequested = true;
            foreach (Component c in Engine.ActiveComponents())
            {
                Engine.Call(c, "OnApplicationQuit", null);
            }
            PlayerPrefs.Save();
        }

        internal static void Reset()
        {
            openedURLs.Clear();
            quitRequested = false;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 }
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        private static int level = 3;

        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadResource(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return (T)Engine.LoadResource(path, typeof(T)); }
    }

    public struct LayerMask
    {
        private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // Built-in layers keep Unity's numbers; a project layer gets the next free number when first named.
        public static int NameToLayer(string layerName)
        {
            int index = layers.IndexOf(layerName);
            if (index < 0)
            {
                layers.Add(layerName);
                index = layers.Count - 1;
            }
            return index;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        // No level geometry is simulated here, so a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
