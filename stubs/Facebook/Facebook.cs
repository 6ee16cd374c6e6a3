// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON), a sign-in service. Init
// succeeds; there is no Facebook user, so a log-in is cancelled and the Graph API answers an error,
// unless the host has set a local user (FB.SetTestUser), whose profile the API answers from.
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
    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppInviteResult : IResult { }

    sealed class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary => MiniJSON.Json.Deserialize(RawResult) as IDictionary<string, object>;
        public Texture2D Texture { get; set; }
        public static Result Fail(string error) => new Result { Error = error, RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["error"] = error }) };
        public static Result Ok(object body) => new Result { RawResult = MiniJSON.Json.Serialize(body) };
    }

    public class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions.ToList();
            TokenString = "fbtoken-" + userId + "-" + Guid.NewGuid().ToString("N");
        }
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        static string userId;
        static IDictionary<string, object> profile;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>Host side, tests only: a local Facebook user (null: none) that log-ins sign in as.
        /// The profile holds the Graph fields the API answers (name, email, friends, …).</summary>
        public static void SetTestUser(string id, IDictionary<string, object> userProfile = null)
        {
            userId = id;
            profile = userProfile ?? new Dictionary<string, object>();
            AccessToken.CurrentAccessToken = null;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp " + (IsInitialized ? "ok" : "not initialized"));

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Result r;
            if (!IsInitialized) r = Result.Fail("FB.Init has not been called");
            else if (userId == null) r = new Result { Cancelled = true, RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["cancelled"] = true }) };
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(userId, permissions ?? new string[0]);
                r = Result.Ok(new Dictionary<string, object> { ["user_id"] = userId, ["access_token"] = AccessToken.CurrentAccessToken.TokenString,
                    ["permissions"] = string.Join(",", AccessToken.CurrentAccessToken.Permissions) });
            }
            callback?.Invoke(r);
        }

        /// <summary>Answers "/me" or "/{id}" with the requested fields of the local user, and
        /// ".../picture?width=W&amp;height=H" with a texture of that size.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Graph(query));
        }

        static Result Graph(string query)
        {
            if (!IsLoggedIn) return Result.Fail("An active access token must be used to query information about the current user.");
            var parts = query.Split('?');
            var path = parts[0].Trim('/').Split('/');
            var args = parts.Length > 1 ? parts[1].Split('&').Select(a => a.Split('=')).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "") : new Dictionary<string, string>();
            if (path[0] != "me" && path[0] != userId) return Result.Fail("Unsupported get request. Object with ID '" + path[0] + "' does not exist");
            if (path.Length > 1 && path[1] == "picture")
            {
                int Size(string k) => args.TryGetValue(k, out var v) && int.TryParse(v, out var n) ? n : 50;
                var r = Result.Ok(new Dictionary<string, object> { ["id"] = userId, ["width"] = Size("width"), ["height"] = Size("height") });
                r.Texture = new Texture2D(Size("width"), Size("height")) { name = "picture-" + userId };
                return r;
            }
            var body = new Dictionary<string, object> { ["id"] = userId };
            if (args.TryGetValue("fields", out var fields))
                foreach (var f in fields.Split(',').Select(f => f.Split('.', '(')[0]))
                    if (profile.TryGetValue(f, out var v)) body[f] = v;
            return Result.Ok(body);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                callback?.Invoke(!IsLoggedIn ? Result.Fail("Not logged in")
                    : Result.Ok(new Dictionary<string, object> { ["didComplete"] = true, ["app_link_url"] = appLinkUrl?.ToString() }));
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
