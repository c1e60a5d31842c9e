// Stand-in for Unity's runtime services (Unity cannot be had here): time, input, application,
// screen, resources, player prefs kept in a file, logging, and WWW making real HTTP requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>The host puts this frame's touches and held keys here.</summary>
    public static class Input {
        public static readonly List<Touch> currentTouches = new List<Touch>();
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static int touchCount { get { return currentTouches.Count; } }
        public static Touch GetTouch(int index) { return currentTouches[index]; }
        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
    }

    public static class Application {
        public static int targetFrameRate;

        /// <summary>Ends the host's loop.</summary>
        public static void Quit() { Engine.Quit(); }

        /// <summary>The device's browser is not here: prints the URL.</summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }

        /// <summary>Loads the scene of that build index at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
    }

    public static class Screen {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant(); } }
    }

    public static class Debug {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
    }

    public static class Resources {
        /// <summary>The file of that path under Resources/ in the output, whatever its extension.</summary>
        public static Object Load(string path) {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir)) {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path)) return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    /// <summary>Kept in a JSON file, so the values last from one run to the next.</summary>
    public static class PlayerPrefs {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> values;

        /// <summary>The file; setting it loads the values anew from there.</summary>
        public static string path {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue) {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            Values[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static float GetFloat(string key, float defaultValue) {
            string value = GetString(key, null);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value) {
            SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    public class WWWForm {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>The real HTTP request (GET, or POST with a form), made when created.</summary>
    public class WWW {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form) {
            try {
                HttpResponseMessage response = form == null
                    ? client.GetAsync(url).Result
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            } catch (Exception e) {
                error = e.GetBaseException().Message;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }
}
