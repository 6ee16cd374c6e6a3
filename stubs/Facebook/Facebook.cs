// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON), a sign-in service. Init
// succeeds; there is no Facebook user here, so a log-in is cancelled and the Graph API answers an error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    /// <summary>
    /// Only GET is defined in this stub, while the Facebook SDK's HttpMethod also offers POST and
    /// DELETE.
    /// </summary>
    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppInviteResult : IResult { }

    sealed class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        /// <summary>
        /// Always null in this stub; in the Facebook SDK a Graph result carries the downloaded
        /// image here when the response is a picture.
        /// </summary>
        public Texture2D Texture => null;
        public static Result Fail(string error) => new Result { Error = error, RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["error"] = error }) };
    }

    /// <summary>Nobody signs in, so there is no current token.</summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken => null;
        public string TokenString { get; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>
        /// Sets the flag and calls onInitComplete before returning, and never calls onHideUnity or
        /// reads authResponse; the Facebook SDK finishes initialization asynchronously and calls
        /// onInitComplete later.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp " + (IsInitialized ? "ok" : "not initialized"));

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            callback?.Invoke(!IsInitialized ? Result.Fail("FB.Init has not been called")
                : new Result { Cancelled = true, RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["cancelled"] = true }) });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Result.Fail("An active access token must be used to query information about the current user."));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                callback?.Invoke(Result.Fail("Not logged in"));
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>JSON as plain objects: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool, null.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            try { using (var doc = JsonDocument.Parse(json)) return From(doc.RootElement); }
            catch (JsonException) { return null; }
        }

        static object From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => From(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(From).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj) => JsonSerializer.Serialize(Plain(obj));

        static object Plain(object o)
        {
            switch (o)
            {
                case null: case string _: case bool _: return o;
                case IDictionary d: return d.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => Plain(d[k]));
                case IEnumerable list: return list.Cast<object>().Select(Plain).ToList();
                case Enum _: return o.ToString();
                default: return o.GetType().IsPrimitive || o is decimal ? o : o.ToString();
            }
        }
    }
}
