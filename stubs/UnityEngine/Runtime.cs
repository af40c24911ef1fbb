// Stand-in for the Unity runtime services the game calls: Time, Screen, Camera, Input, Application,
// Debug, Handheld, Gizmos, PlayerPrefs (kept in a JSON file) and JsonUtility. Their values come
// from EngineHost's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub; Unity lets the game set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width => EngineHost.ScreenWidth;
        public static int height => EngineHost.ScreenHeight;
    }

    /// <summary>The orthographic camera: size 5, at z -10, looking at the origin.</summary>
    public class Camera : Behaviour
    {
        static Camera _main;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                if (!_main)
                {
                    var go = new GameObject("Main Camera");
                    DontDestroyOnLoad(go);
                    go.transform.position = new Vector3(0, 0, -10);
                    _main = go.AddComponent<Camera>();
                }
                return _main;
            }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth,
            transform.position.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize,
            transform.position.z + p.z);

        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / (2 * HalfWidth) + 0.5f,
            (p.y - transform.position.y) / (2 * orthographicSize) + 0.5f,
            p.z - transform.position.z);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The touches and keys of this frame, as EngineHost was given them.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly List<KeyCode> keys = new List<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void EndFrame()
        {
            touches.Clear();
            keys.Clear();
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string identifier => EngineHost.ApplicationIdentifier;
        public static NetworkReachability internetReachability => EngineHost.Reachability;

        /// <summary>
        /// Only logs the URL in this stub; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.IsQuit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Output.WriteLine(message);
        public static void LogWarning(object message) => EngineHost.Output.WriteLine("Warning: " + message);
        public static void LogError(object message) => EngineHost.Output.WriteLine("Error: " + message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogException(Exception e) => EngineHost.Output.WriteLine("Exception: " + e);
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs in this stub; on a device Unity vibrates.
        /// </summary>
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    /// <summary>Editor drawing: nothing to draw here.</summary>
    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub; Unity draws the box in the editor's scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> strings = new Dictionary<string, string>();
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static string path;

        class Store
        {
            public Dictionary<string, string> strings { get; set; }
            public Dictionary<string, int> ints { get; set; }
        }

        internal static void Load(string file)
        {
            path = file;
            var store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            strings = store.strings ?? new Dictionary<string, string>();
            ints = store.ints ?? new Dictionary<string, int>();
        }

        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(new Store { strings = strings, ints = ints }));

        public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => strings[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>JSON over an object's public fields.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public properties as well as fields, which Unity's JsonUtility
        /// skips.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
