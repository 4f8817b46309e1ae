// Stand-in for the Unity engine's runtime services, written here (it is not Unity): time, input,
// screen, application, log, prefs, GUI, camera, renderers, animation, physics, textures and the
// phone's Java side. There is no renderer, clip or browser: what would be drawn, played or opened
// is recorded or printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
        public float deltaTime;
    }

    public enum KeyCode
    {
        Escape = 27,
        JoystickButton1 = 331,
    }

    public static class Input
    {
        public static AccelerationEvent[] accelerationEvents;
        public static int accelerationEventCount { get { return accelerationEvents.Length; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { LogError(exception); }
    }

    /// <summary>
    /// Typed values with defaults, kept in memory and, where the host names a file, read from it at
    /// Engine.Reset and written to it at Engine.End.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        internal static void Load(string file)
        {
            values.Clear();
            if (file == null || !File.Exists(file))
                return;
            foreach (KeyValuePair<string, string[]> e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
                values[e.Key] = e.Value[0] == "int" ? int.Parse(e.Value[1], CultureInfo.InvariantCulture)
                    : e.Value[0] == "float" ? float.Parse(e.Value[1], CultureInfo.InvariantCulture) : (object)e.Value[1];
        }

        internal static void Save(string file)
        {
            var saved = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, object> e in values)
                saved[e.Key] = new string[] { e.Value is int ? "int" : e.Value is float ? "float" : "string", Convert.ToString(e.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(file, JsonSerializer.Serialize(saved));
        }
    }

    public static class GUI
    {
        /// <summary>
        /// True once, in the frame after the host taps this label.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            if (Engine.guiTap != text)
                return false;
            Engine.guiTap = null;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        /// <summary>
        /// An orthographic camera: the screen's centre is the camera's position and its height
        /// spans twice orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width * 0.5f) * unit, p.y + (position.y - Screen.height * 0.5f) * unit, position.z);
        }
    }

    public class Material
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public Material() { }
        public Material(Material source) { values = new Dictionary<string, float>(source.values); }

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = value; }
        public float GetFloat(string name) { float v; values.TryGetValue(name, out v); return v; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial = new Material();
        Material instance;

        /// <summary>
        /// This renderer's own copy of the shared material, made on first use.
        /// </summary>
        public Material material { get { return instance ?? (instance = new Material(sharedMaterial)); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>
    /// There are no clips: Play records the clip's name, and nothing is ever playing.
    /// </summary>
    public class Animation : Behaviour
    {
        public List<string> played = new List<string>();
        public bool isPlaying { get { return false; } }

        public void Play() { played.Add("default"); }
        public void Play(string animation) { played.Add(animation); }
        public void Stop() { }
    }

    /// <summary>
    /// Mass 1, no gravity: each fixed step the forces added change the velocity, the drag slows it,
    /// and the velocity moves the object.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        Vector2 force;

        public void AddForce(Vector2 f)
        {
            force += f;
        }

        internal void Step(float dt)
        {
            velocity += force * dt;
            force = Vector2.zero;
            velocity *= 1 / (1 + drag * dt);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
    }

    /// <summary>
    /// A texture of the given size with no pixels: there is no renderer to read from.
    /// </summary>
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame { }

    /// <summary>
    /// The phone's Java side: UnityPlayer's current activity and the buttons-type plugin, which
    /// answers the stand-in phone's button type. Any other class throws.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The stand-in phone's navigation buttons: "soft" unless changed.
        /// </summary>
        public static string buttonsType = "soft";
        protected string className;

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "setContext")
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName != "GetButtonsType")
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return (T)(object)buttonsType;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static AndroidJavaObject activity = new AndroidJavaObject(), plugin = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer" && !className.EndsWith(".UnityGetButtonsType"))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName != "currentActivity")
                throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return (T)(object)activity;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (methodName != "instance" || !className.EndsWith(".UnityGetButtonsType"))
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return (T)(object)plugin;
        }
    }
}

// CamerasControler names these namespaces in its usings and uses nothing in them.
namespace UnityEngine.SocialPlatforms.GameCenter { }
namespace UnityEngine.Advertisements { }
