// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB, AccessToken,
// IFacebookCallbackHandler and result classes for src/Facebook/Unity's interfaces). No network:
// Init succeeds, login grants the asked permissions, and API prints what it would post and
// answers on the next frame, as the upload would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IFacebookCallbackHandler { }

    public class AccessToken
    {
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public static AccessToken CurrentAccessToken { get; internal set; }
    }

    public class ResultBase : IResult
    {
        public string Error { get; internal set; }
        public IDictionary<string, object> ResultDictionary { get; internal set; } = new Dictionary<string, object>();
        public string RawResult { get; internal set; }
        public bool Cancelled { get; internal set; }
    }

    public class LoginResult : ResultBase, ILoginResult
    {
        public AccessToken AccessToken { get; internal set; }
    }

    public class GraphResult : ResultBase, IGraphResult
    {
        public IList<object> ResultList { get; internal set; } = new List<object>();
        public Texture2D Texture { get; internal set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>A new launch: not initialised, nobody logged in.</summary>
        public static void Clear() { IsInitialized = false; AccessToken.CurrentAccessToken = null; }

        public static void Init(InitDelegate onInitComplete)
        {
            // Init here completes and calls back at once; the real SDK calls back later.
            IsInitialized = true;
            Engine.Report("facebook", "init");
            onInitComplete?.Invoke();
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // No Init check or dialog here: every asked permission is granted to user "1" at once,
            // where the real SDK asks the user and answers later.
            var granted = permissions.ToList();
            var token = new AccessToken { UserId = "1", Permissions = granted };
            AccessToken.CurrentAccessToken = token;
            Engine.Report("facebook", "login " + string.Join(",", granted));
            var result = new LoginResult { AccessToken = token, RawResult = "{\"granted_permissions\":\"" + string.Join(",", granted) + "\",\"user_id\":\"1\"}" };
            result.ResultDictionary["granted_permissions"] = string.Join(",", granted);
            callback?.Invoke(result);
        }

        public static void LogOut()
        {
            if (AccessToken.CurrentAccessToken != null) Engine.Report("facebook", "logout");
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            string fields = formData == null ? "" : string.Concat(formData.binaryData.Select(d => " " + d.field + " " + d.fileName + " " + d.contents.Length + " bytes"));
            Engine.Report("facebook", method + " " + query + fields);
            Engine.NextFrame(() =>
            {
                Engine.Report("facebook", "answer " + query);
                callback?.Invoke(new GraphResult { RawResult = "{\"id\":\"1\"}" });
            });
        }
    }
}
