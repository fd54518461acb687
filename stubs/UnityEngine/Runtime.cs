// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, log, saved
// preferences, resources, and the engine's plain components (renderers, particles, animation).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Delete = 127, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>In pixels from the bottom left.</summary>
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>False: the scripts run as they would on the phone.</summary>
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Always Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>From the setting STANDIN_LANGUAGE; English when unset.</summary>
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Kept in a file: the setting STANDIN_PREFS, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        internal static string file;
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var parts = line.Split('\t');
                        string text = Uri.UnescapeDataString(parts[2]);
                        values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? (object)int.Parse(text) : text;
                    }
                return values;
            }
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Value.ToString())));
        }
    }

    public class TextAsset : Object { public string text { get; internal set; } }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    /// <summary>Read from a folder: the setting STANDIN_RESOURCES, else Resources beside the program.</summary>
    public static class Resources
    {
        internal static string folder;
        static readonly string[] images = { ".png", ".jpg" };

        static Object Make(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset = null;
            if (ext == ".txt" && type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset { text = File.ReadAllText(file) };
            else if (images.Contains(ext) && type == typeof(Sprite)) asset = new Sprite();
            else if (images.Contains(ext) && type.IsAssignableFrom(typeof(Texture2D))) asset = new Texture2D();
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
        /// <summary>A path inside the folder, without its extension; null when absent.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Make(f, typeof(T))).OfType<T>().FirstOrDefault();
        }
        /// <summary>Every asset of that type in the folder, in name order.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(folder, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => Make(f, systemTypeInstance)).Where(a => a != null).ToArray();
        }
    }

    public class Material : Object
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture { get; set; }
        public Material() { }
        public Material(Material source) { if (source != null) { colors = new Dictionary<string, Color>(source.colors); mainTexture = source.mainTexture; name = source.name; } }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        [NonSerialized] Material instance;
        /// <summary>This renderer's own copy of its shared material, made on first use.</summary>
        public Material material { get { return instance ?? (instance = new Material(sharedMaterial)); } set { instance = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time = 0.5f;
        public float startWidth = 0.5f;
        /// <summary>
        /// Does nothing; Unity removes the points the trail has laid down.
        /// </summary>
        public void Clear() { }
    }

    public class ParticleSystem : Component { }

    /// <summary>Plays its (blank) clip: it only records that it is playing.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
        /// <summary>Interpolates its keys linearly, holding the end values outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>A perspective camera; the game's looks down on the arena.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.behaviours.OfType<Camera>().FirstOrDefault(c => c && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }
        /// <summary>0..1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = local.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / halfWidth / 2, 0.5f + local.y / halfHeight / 2, local.z);
        }
    }
}
