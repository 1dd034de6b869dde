// Stand-in for the Unity engine (UnityEngine): time, logging, the application and device, input, assets, coroutine waits and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static void Reset() { timeScale = 1f; time = deltaTime = unscaledDeltaTime = 0; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);

        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, type);
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        // The device the game runs on; the host may say otherwise.
        public static RuntimePlatform platform = RuntimePlatform.Android;

        // The player settings shipped with the game (ProjectSettings.json beside the program).
        static JsonElement? settings;
        static string Setting(string key)
        {
            if (settings == null)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings.json");
                settings = File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement : JsonDocument.Parse("{}").RootElement;
            }
            return settings.Value.TryGetProperty(key, out var value) ? value.GetString() : "";
        }
        public static string productName => Setting("productName");
        public static string companyName => Setting("companyName");
        public static string identifier => Setting("identifier");
        public static string version => Setting("version");

        static string dataPath;
        public static string persistentDataPath
        {
            get => dataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", companyName, productName);
            set => dataPath = value;
        }

        /// <summary>
        /// Unlike Unity, which opens the link in the device's browser or handler, this stub only
        /// logs the link.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[device] Application.OpenURL: " + url);

        /// <summary>
        /// Unlike Unity, where Quit ends the player, this stub only logs and raises quitting, so
        /// the process and its frame loop keep running.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("[device] Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a fixed string that the host may overwrite, unlike Unity, which reports the real
        /// device's model.
        /// </summary>
        public static string deviceModel = "Stand-in Android phone";
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> pressedInFrame = new Dictionary<KeyCode, int>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && pressedInFrame[key] == Time.frameCount;
        // The host presses and releases keys between frames (the Android back key is Escape); a press is down in the next frame.
        public static void SetKey(KeyCode key, bool down) { if (!down) held.Remove(key); else if (held.Add(key)) pressedInFrame[key] = Time.frameCount + 1; }
    }

    // Assets under a Resources folder: JSON files shipped beside the program (with "m_Script" naming the ScriptableObject type) and the prefabs the host registers.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out var prefab)) return prefab;
            if (assets.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string typeName = JsonNode.Parse(json)["m_Script"]?.GetValue<string>();
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null) return null;
            var loaded = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(json, loaded);
            loaded.name = Path.GetFileName(path);
            return assets[path] = loaded;
        }

        public static void Register(string path, Object asset) => registered[path] = asset;
        internal static void Unload() => assets.Clear();
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waitingOn;
        int frame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Wait(object current)
        {
            frame = Time.frameCount;
            waitingOn = current is IEnumerator nested ? owner.StartCoroutine(nested) : current;
            if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
        }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation operation: return operation.isDone;
                case WWW _: return true;
                default: return Time.frameCount > frame;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // Posts the form over HTTP with HttpClient (which honours the standard http_proxy setting); the answer is there when the object is made.
    public sealed class WWW
    {
        public string text { get; } = "";
        public string error { get; }
        public bool isDone => true;

        // The request is made and answered in the constructor; there is nothing left to release.
        public void Dispose()
        {
        }

        /// <summary>
        /// Unlike Unity's WWW, which sends in the background and fills text and error later, this
        /// stub blocks inside the constructor for up to 15 seconds until the answer or an error
        /// arrives.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
                var response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }
    }

    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static JsonObject Read() => System.IO.File.Exists(File) ? JsonNode.Parse(System.IO.File.ReadAllText(File)).AsObject() : new JsonObject();
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Read()[key]?.GetValue<int>() ?? defaultValue;
        /// <summary>
        /// Unlike Unity, which keeps prefs in memory until Save or quit, this stub rewrites the
        /// whole PlayerPrefs.json on every SetInt, and every read parses the file again.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, prefs.ToJsonString());
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
}
