// Stand-in for the GameSparks SDK core (GameSparks.Core): the GS entry point, GSData and the
// platform. The game's server is in-process (Server.cs). Sends complete synchronously: the
// callback runs inside Send; messages and the authenticated hook follow once the outermost
// callback returns. The device id comes from the setting GAMESPARKS_DEVICE_ID.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using GameSparks.Api.Messages;
using UnityEngine;

namespace GameSparks.Core
{
    public interface IGSPlatform
    {
        string UserId { get; }
    }

    public static class GS
    {
        sealed class Platform : IGSPlatform
        {
            public string UserId { get; set; }
        }

        static readonly Platform platform = new Platform();
        static readonly Queue<Action> pending = new Queue<Action>();
        static Action<bool> available;
        static bool initialised, reachable, flushing;
        static int depth;
        static GameSparksUnity runner;

        /// <summary>Host side: the device this process signs in as.</summary>
        public static string DeviceId = Environment.GetEnvironmentVariable("GAMESPARKS_DEVICE_ID") ?? "device-" + Environment.MachineName;

        public static IGSPlatform GSPlatform => platform;
        public static bool Available => initialised && Online;
        public static bool Authenticated => Available && platform.UserId != null;
        public static Action<string> GameSparksAuthenticated { get; set; }
        /// <summary>Setting the hook starts the stand-in on the next frame, as the SDK's scene component does.</summary>
        public static Action<bool> GameSparksAvailable { get => available; set { available = value; Run(); } }

        static bool Online => Application.internetReachability != NetworkReachability.NotReachable;

        /// <summary>Starts the stand-in now (once) and tells GameSparksAvailable.</summary>
        public static void Initialise()
        {
            Run();
            if (initialised) return;
            initialised = true;
            reachable = Online;
            available?.Invoke(reachable);
            Flush();
        }

        /// <summary>Host side (tests): empties the server and ends the session; hooks and listeners stay.</summary>
        public static void Reset()
        {
            Server.Reset();
            initialised = false;
            platform.UserId = null;
            pending.Clear();
        }

        /// <summary>Host side: the server's virtual good for a Google Play product (kept by Reset).</summary>
        public static void AddVirtualGood(string shortCode, string googlePlayProductId) => Server.catalogue[googlePlayProductId] = shortCode;

        static void Run()
        {
            if (runner) return;
            var go = new GameObject("GameSparks");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<GameSparksUnity>();
        }

        internal static void Tick()
        {
            if (!initialised) return;
            if (Online != reachable) available?.Invoke(reachable = Online);
            if (reachable) Server.Tick(Time.realtimeSinceStartup);
            Flush();
        }

        internal static void Send(string cls, Dictionary<string, object> data, Action<GSData> answer)
        {
            if (!initialised) Initialise();
            depth++;
            try
            {
                var q = (Dictionary<string, object>)Normalize(data);
                var r = Available ? Server.Handle(cls, q, Time.realtimeSinceStartup) : Server.Error("error", "timeout");
                answer(new GSData((Dictionary<string, object>)Normalize(r)));
            }
            finally { depth--; }
            Flush();
        }

        internal static void SignedIn(string userId)
        {
            platform.UserId = userId;
            pending.Enqueue(() => GameSparksAuthenticated?.Invoke(userId));
        }

        internal static void Push(object message)
        {
            var d = new GSData((Dictionary<string, object>)Normalize(message));
            pending.Enqueue(() => GSMessage.Deliver(d));
        }

        static void Flush()
        {
            if (depth > 0 || flushing) return;
            flushing = true;
            try { while (pending.Count > 0) pending.Dequeue()(); }
            finally { flushing = false; }
        }

        internal static string ToJson(object o) => JsonSerializer.Serialize(o);
        internal static object Normalize(object o) => Parse(ToJson(o));
        internal static object Parse(string json) => Read(JsonDocument.Parse(json).RootElement);
        static object Read(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Read).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }

    /// <summary>JSON data of a response or message; numbers are doubles.</summary>
    public class GSData
    {
        public GSData(IDictionary<string, object> data = null) { BaseData = data ?? new Dictionary<string, object>(); }
        public IDictionary<string, object> BaseData { get; }
        public string JSON => GS.ToJson(BaseData);
        object Get(string key) => BaseData.TryGetValue(key, out var v) ? v : null;
        public string GetString(string key) => Get(key) is object v ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        public double? GetNumber(string key) => Get(key) is object v && !(v is string) ? Convert.ToDouble(v, CultureInfo.InvariantCulture) : (double?)null;
        public int? GetInt(string key) => (int?)GetNumber(key);
        public bool? GetBoolean(string key) => Get(key) as bool?;
        public GSData GetGSData(string key) => Get(key) is IDictionary<string, object> d ? new GSData(d) : null;
        public List<GSData> GetGSDataList(string key) =>
            (Get(key) as IEnumerable<object> ?? new object[0]).OfType<IDictionary<string, object>>().Select(d => new GSData(d)).ToList();
        public override string ToString() => JSON;
    }

    /// <summary>The SDK's scene component: starts the stand-in and drives its timers each frame.</summary>
    internal sealed class GameSparksUnity : MonoBehaviour
    {
        void Start() => GS.Initialise();
        void Update() => GS.Tick();
    }
}
