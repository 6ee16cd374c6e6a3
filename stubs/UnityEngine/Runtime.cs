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
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string identifier => Setting("UNITY_IDENTIFIER", "com.game.app");
        public static string bundleIdentifier => identifier;
        public static string version => Setting("UNITY_VERSION", "1.0");
        public static string persistentDataPath => AppContext.BaseDirectory;
        /// <summary>From the setting UNITY_INTERNET (reachable unless "off"); a host may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } =
            Setting("UNITY_INTERNET", "on") == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage =>
            Enum.TryParse<SystemLanguage>(Setting("UNITY_LANGUAGE", "English"), out var l) ? l : SystemLanguage.Unknown;
        public static void Quit() => Engine.Quit();
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        internal static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime => realtimeSinceStartup;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time;

        internal static void BeginFrame()
        {
            frameCount++;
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
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        /// <summary>Host side: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] textExtensions = { "", ".txt", ".json", ".csv", ".bytes", ".xml" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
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
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Kept in a JSON file: UNITY_PLAYERPREFS names it, else PlayerPrefs.json beside the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;
        public static string path
        {
            get => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object v) => Values[key] = JsonSerializer.SerializeToElement(v);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) ? (v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString()) : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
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
        public static void LogException(Exception e) => logger?.Invoke(LogType.Exception, e.ToString());
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    /// <summary>The stand-in's ping answers at once, by the reachability setting.</summary>
    public sealed class Ping
    {
        public Ping(string address) { isDone = true; time = Application.internetReachability == NetworkReachability.NotReachable ? -1 : 1; }
        public bool isDone { get; }
        public int time { get; }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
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
    public interface IAchievement { string id { get; set; } double percentCompleted { get; set; } bool completed { get; } }
    public interface IAchievementDescription { string id { get; set; } }
    public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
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
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }
        public static ILocalUser localUser { get; } = new LocalUser();
        public static void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowAchievementsUI() { }
        public static void ShowLeaderboardUI() { }
    }
}

// Imported by the code, which takes nothing from it: a namespace reaches other assemblies only
// through a type in it.
namespace UnityEngine.UI
{
    static class NamespaceAnchor { }
}
