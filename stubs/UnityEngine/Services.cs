// Plain stand-in for the Unity engine (no Unity engine runs on these machines): time, input,
// the camera, the application, saved preferences, JSON, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        /// <summary>Scaled seconds since the start; stands still while timeScale is 0.</summary>
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount { get; set; }
        internal const float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The host sets the mouse, keys and touches for the frames it runs.</summary>
    public static class Input
    {
        static bool _held, _heldBefore;
        static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => _touches.Length;

        /// <summary>Holds or releases the left mouse button at a screen position, from the next frame on.</summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            _held = held;
            mousePosition = position;
        }

        /// <summary>A key pressed now is down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key) { _pressed.Add(key); }

        public static void SetTouches(params Touch[] touches) { _touches = touches; }

        public static bool GetMouseButton(int button) => button == 0 && _held;
        public static bool GetMouseButtonDown(int button) => button == 0 && _held && !_heldBefore;
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => _up.Contains(key);
        public static Touch GetTouch(int index) => _touches[index];

        internal static void BeginFrame()
        {
            _up.Clear();
            _up.UnionWith(_down);
            _down.Clear();
            _down.UnionWith(_pressed);
            _pressed.Clear();
        }

        internal static void EndFrame() { _heldBefore = _held; }

        internal static void Reset()
        {
            _held = _heldBefore = false;
            _pressed.Clear();
            _down.Clear();
            _up.Clear();
            _touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 720;
        public int pixelHeight = 1280;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float aspect => (float)pixelWidth / pixelHeight;

        /// <summary>Orthographic: pixel (0,0) is the bottom left corner of the view.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / pixelWidth * 2f - 1f) * orthographicSize * aspect,
                c.y + (position.y / pixelHeight * 2f - 1f) * orthographicSize,
                c.z + position.z);
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Every message logged through Debug, exceptions from scripts included.</summary>
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>True once a script has asked the application to quit.</summary>
        public static bool quitRequested { get; set; }

        internal static string saveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpaceShooter");

        /// <summary>The game's save folder, the same in every run; made when first asked for.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(saveFolder).FullName;
            set => saveFolder = value;
        }

        public static void Quit() { quitRequested = true; }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        internal static void Log(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString(), "", LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString(), "", LogType.Error);
        public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
    }

    /// <summary>Kept in PlayerPrefs.json in the save folder: read at first use, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _folder, _file;

        static Dictionary<string, object> Values
        {
            get
            {
                if (_folder != Application.saveFolder)
                {
                    _folder = Application.saveFolder;
                    _file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    _values = new Dictionary<string, object>();
                    if (File.Exists(_file))
                    {
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_file)))
                        {
                            _values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                        }
                    }
                }
                return _values;
            }
        }

        static void Save() => File.WriteAllText(_file, JsonSerializer.Serialize(_values));

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>The public fields of [Serializable] classes.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Resources/name.txt beside the program as a TextAsset, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }
}
