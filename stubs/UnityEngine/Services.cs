// Stand-in for Unity's player services: Application (the Android build), Screen, Handheld,
// Input (set for one frame by the start), Debug, PlayerPrefs (kept in a plain text file),
// Resources (assets and prefabs registered by the start) and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum FullScreenMovieControlMode { CancelOnInput, Hidden }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whereas Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isShowingSplashScreen { get { return false; } }
        public static void OpenURL(string url) { Engine.Report("open", url); }
        public static void Quit() { Engine.Report("quit", "Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whereas Unity reports the current screen resolution.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Handheld
    {
        /// <summary>
        /// Only reports the path here, whereas Unity plays the movie full screen.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { Engine.Report("movie", path); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static bool mouseDown;
        static Touch[] currentTouches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The start's `key` command: the key is down for the next frame.</summary>
        public static void PressKey(string name) { keys.Add(name); }
        /// <summary>The start's `click` command: a touch and a mouse press at a screen point for the next frame.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            mouseDown = true;
            mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0);
            currentTouches = new[] { new Touch { position = screenPoint, phase = TouchPhase.Began } };
        }
        internal static void Clear() { keys.Clear(); mouseDown = false; currentTouches = new Touch[0]; }

        public static bool GetKeyDown(string name) { return keys.Contains(name); }
        public static bool anyKeyDown { get { return keys.Count > 0 || mouseDown; } }
        /// <summary>
        /// Only button 0 can be down here, set by Tap, whereas Unity tracks each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return currentTouches.ToArray(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Report("log", message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Engine.Report("error", message?.ToString() ?? "Null"); }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        /// <summary>Reads the prefs that an earlier start left in this file.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t', 3);
                if (parts.Length == 3) values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
            }
        }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }

        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToList(); } }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset or prefab under its Resources path; its name is the path's last part.</summary>
        public static void Register(string path, Object asset)
        {
            if (!(asset is GameObject)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = asset;
        }
        public static Object Load(string path) { return assets.TryGetValue(path, out var a) ? a : null; }
        public static Object[] LoadAll(string path) { return assets.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value).ToArray(); }
        /// <summary>
        /// Empty here, whereas Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Done at once here, whereas Unity's operation completes asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestScene(Engine.SceneIndex(sceneName)); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestScene(Engine.SceneIndex(sceneName)); }
    }
}

namespace UnityEngine.UI { }
