// Stand-in for the Unity engine's runtime services (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms, UnityEngine.UI): application state, time, input fed by the host,
// resources read from the output's Resources folder, PlayerPrefs kept in a file, scenes built by
// the host's sceneBuilder, logging and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, Russian, German, French, Spanish, Italian, Portuguese, Chinese, Japanese, Korean, Arabic, Turkish, Unknown }
    public enum LogType { Error, Warning, Log, Exception }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string identifier => Setting("UNITY_IDENTIFIER", "com.game.app");
        public static string bundleIdentifier => identifier;
        /// <summary>From the setting UNITY_INTERNET (reachable unless "off"); a host may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } =
            Setting("UNITY_INTERNET", "on") == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage =>
            Enum.TryParse<SystemLanguage>(Setting("UNITY_LANGUAGE", "English"), out var l) ? l : SystemLanguage.Unknown;
        public static void Quit() => Engine.Quit();
        internal static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            // Each frame advances by a fixed step, 1/targetFrameRate or 1/30 of a second when none
            // is set, and realtimeSinceStartup advances by the same step. Unity measures the time
            // that has passed instead.
            unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            realtimeSinceStartup += unscaledDeltaTime;
        }
        internal static void Reset()
        {
            frameCount = 0; time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1;
        }
    }

    public enum KeyCode
    {
        Backspace, Escape, Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha8,
        A, D, E, F, G, P, Q, R, S, T, W, X, Z
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Host side: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, while Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] textExtensions = { "", ".txt", ".json", ".csv", ".bytes", ".xml" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// With no type given, only text assets are looked for, while Unity's Resources.Load(path)
        /// loads an asset of any type at that path.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(TextAsset));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                var file = textExtensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            // Art is not shipped: textures, sprites, clips and prefabs load as blank placeholders.
            if (type == typeof(GameObject)) return GameObject.CreateAsset(Path.GetFileName(path));
            if (typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || typeof(Sprite).IsAssignableFrom(type))
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = Path.GetFileName(path);
                return o;
            }
            return null;
        }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Kept in a JSON file: UNITY_PLAYERPREFS names it, else PlayerPrefs.json beside the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        public static string path
        {
            get => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static void SetString(string key, string value) => Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Values));
        /// <summary>Host side: forget what is in memory, so the next read comes from the file.</summary>
        public static void Reload() => values = null;
    }

    public static class Debug
    {
        /// <summary>Host side: where log lines go (nowhere by default).</summary>
        public static Action<LogType, string> logger;
        public static void Log(object message) => logger?.Invoke(LogType.Log, message?.ToString());
        public static void LogWarning(object message) => logger?.Invoke(LogType.Warning, message?.ToString());
        public static void LogError(object message) => logger?.Invoke(LogType.Error, message?.ToString());
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json fills properties as well as public fields here; Unity's JsonUtility
        /// fills serializable fields only and ignores properties.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>The code holds a ping but starts none.</summary>
    public sealed class Ping
    {
        public bool isDone { get; }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, as the player does.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement { string id { get; } double percentCompleted { get; } }
    public interface IAchievementDescription { }
    public interface ILocalUser { bool authenticated { get; } }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    /// <summary>No platform social service stands behind the stand-in: the user never signs in.</summary>
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;
        }
        public static ILocalUser localUser { get; } = new LocalUser();
        public static void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
    }
}

// Imported by the code, which takes nothing from it: a namespace reaches other assemblies only
// through a type in it.
namespace UnityEngine.UI
{
    static class NamespaceAnchor { }
}
