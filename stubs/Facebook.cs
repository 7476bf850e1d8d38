// Stand-in for the Facebook SDK for Unity (Facebook.Unity, Facebook.MiniJSON), a sign-in service that can't be had
// here. Login signs in one local user; API answers from a small in-memory graph of user scores; FeedShare answers a
// post id. cancelLogins (a test's own setting) has the user cancel that many of the next login prompts. Only the
// members the game calls. Not Facebook's SDK.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; private set; }
        public string RawResult { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }

        public static Result Of(object answer)
        {
            string raw = JsonSerializer.Serialize(answer);
            return new Result { RawResult = raw, ResultDictionary = (IDictionary<string, object>)MiniJSON.Json.Deserialize(raw) };
        }

        public static Result Failed(string message)
        {
            var r = Of(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } });
            r.Error = message;
            return r;
        }
    }

    public static class FB
    {
        private const string LocalUserId = "100001";
        private static string loggedInUser;
        private static Dictionary<string, long> scores = new Dictionary<string, long>();
        private static int posts;
        public static int cancelLogins;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return loggedInUser != null; } }

        /// <summary>
        /// onHideUnity is never called in this stub. The Facebook SDK calls it with false when its
        /// own screens cover the game and with true when they close.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// An empty body in this stub, whereas the Facebook SDK logs an app activation event here.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (cancelLogins > 0)
            {
                cancelLogins--;
                callback?.Invoke(Result.Of(new Dictionary<string, object> { { "cancelled", true } }));
                return;
            }
            loggedInUser = LocalUserId;
            callback?.Invoke(Result.Of(new Dictionary<string, object> { { "user_id", loggedInUser }, { "granted_permissions", permissions.ToList() } }));
        }

        public static void LogOut() { loggedInUser = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Graph(query, method, formData));
        }

        static Result Graph(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn)
                return Result.Failed("An active access token must be used to query information about the current user.");
            string[] path = query.Split('?')[0].Trim('/').Split('/');
            string id = path[0] == "me" ? loggedInUser : path[0];
            string edge = path.Length > 1 ? path[1] : "";
            if (edge == "scores" && method == HttpMethod.POST && id == loggedInUser && formData != null && long.TryParse(formData["score"], out long score))
            {
                scores[id] = score;
                return Result.Of(new Dictionary<string, object> { { "success", true } });
            }
            if (edge == "scores" && method == HttpMethod.GET && id.Length > 0)
            {
                var entries = scores.Where(s => id == "app" || s.Key == id).OrderByDescending(s => s.Value)
                    .Select(s => new Dictionary<string, object> { { "score", s.Value }, { "user", new Dictionary<string, object> { { "id", s.Key } } } });
                return Result.Of(new Dictionary<string, object> { { "data", entries.ToList() } });
            }
            if (edge == "picture" && method == HttpMethod.GET && id.Length > 0)
                return Result.Of(new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "local://graph/" + id + "/picture" }, { "is_silhouette", true } } } });
            // Invitable friends are the graph's users who have not played: this graph holds only players.
            if (edge == "invitable_friends" && method == HttpMethod.GET && id == loggedInUser)
                return Result.Of(new Dictionary<string, object> { { "data", new List<object>() } });
            return Result.Failed("Unsupported " + method + " request: " + query);
        }

        /// <summary>
        /// No share dialog opens in this stub and the user can never cancel, unlike the SDK's feed
        /// dialog. Of the arguments, only the link and the description are used, and they are
        /// printed.
        /// </summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            if (!IsLoggedIn)
            {
                callback?.Invoke(Result.Failed("Not logged in."));
                return;
            }
            Console.WriteLine("Facebook feed post: " + linkDescription + " " + link);
            posts++;
            callback?.Invoke(Result.Of(new Dictionary<string, object> { { "postId", loggedInUser + "_" + posts } }));
        }
    }
}

namespace Facebook.MiniJSON
{
    // Hands on to System.Text.Json: objects become Dictionary<string, object>, arrays List<object>, whole numbers
    // long, other numbers double.
    public static class Json
    {
        public static object Deserialize(string json)
        {
            try
            {
                using (var doc = JsonDocument.Parse(json))
                    return Convert(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
