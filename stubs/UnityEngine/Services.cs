// Stand-in for UnityEngine's static services: Time, Input, PlayerPrefs (kept in a file that the
// next run reads), Application, Debug (to the console and Engine.Log), Cursor, Screen,
// QualitySettings, Resources, SceneManager, the inspector attributes and the enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static int renderedFrameCount { get; internal set; }
        internal static void Advance(float seconds) { frameCount++; deltaTime = seconds * timeScale; time += deltaTime; }
        internal static void Reset() { deltaTime = time = 0; timeScale = 1; frameCount = renderedFrameCount = 0; }
    }

    public class Input
    {
        /// <summary>
        /// An axis name that is not set up reads 0 in this stub, unlike Unity, which throws an
        /// ArgumentException; unknown button names here likewise just give false.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButton(string buttonName) => Engine.held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => Engine.down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => Engine.up.Contains(buttonName);
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        /// <summary>The file the preferences are read from and saved to (a host setting).</summary>
        public static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    {
                        string key = Uri.UnescapeDataString(line[1]), text = Uri.UnescapeDataString(line[2]);
                        values[key] = line[0] == "i" ? int.Parse(text) : line[0] == "f" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                Uri.EscapeDataString(p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())));
        }
    }

    public class Application
    {
        public static string loadedLevelName => Engine.ActiveScene;

        /// <summary>Sends OnApplicationQuit to the scripts, saves the preferences and ends the run.</summary>
        public static void Quit()
        {
            if (Engine.HasQuit) return;
            Engine.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.HasQuit = true;
        }

        /// <summary>The last address opened (read by the host): there is no browser, so it is logged and kept.</summary>
        public static string openedURL { get; private set; }
        static Application() => Engine.Cleared += () => openedURL = null;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public class Debug
    {
        static void Write(string level, object message)
        {
            string line = level + Convert.ToString(message);
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        // Lines drawn in the editor's scene view: nothing is drawn here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public class Resources
    {
        /// <summary>
        /// Nothing is unloaded and the operation comes back already done, so a coroutine waiting on
        /// it goes on at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        internal override bool Ready => isDone;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The type is ignored: AddComponent adds only the type asked for, whereas Unity also adds each
    /// component a RequireComponent names.
    /// </summary>
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>
    /// Only these keys exist, numbered from 0 in order, whereas Unity's KeyCode has many more with
    /// other values (A is 97), so int casts do not match.
    /// </summary>
    public enum KeyCode { A, D, E, F, G, R, S, V, W, Return, LeftShift, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10 }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace UnityEngine
{
    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
    public enum ShadowProjection { CloseFit, StableFit }

    public class QualitySettings
    {
        static int level = 5;
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        /// <summary>
        /// Only the index is stored; the other QualitySettings values stay as they are, whereas
        /// Unity applies the chosen level's settings.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
        /// <summary>The level last set (read by the host).</summary>
        public static int currentLevel => level;
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static int antiAliasing { get; set; }
        public static BlendWeights blendWeights { get; set; } = BlendWeights.FourBones;
        public static int masterTextureLimit { get; set; }
        public static int shadowCascades { get; set; }
        public static float shadowDistance { get; set; }
        public static ShadowProjection shadowProjection { get; set; }
        public static int vSyncCount { get; set; }
    }

    public class Screen
    {
        /// <summary>The display's modes, smallest first (a host setting).</summary>
        public static Resolution[] resolutions { get; set; } =
        {
            new Resolution { width = 1024, height = 576 },
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;
        /// <summary>
        /// The new size reads back at once here, whereas Unity applies it at the end of the current
        /// frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }
}
