// Stand-in for the rest of the Unity engine that the game's scripts call: PlayerPrefs (a text file
// under persistentDataPath), Application, Debug, Screen, Input, Camera, sound and particles as
// data, meshes, sprites, textures, Resources, scene loading, Social, Analytics, the attributes the
// scripts carry, and AndroidJavaClass as the phone's side.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    // A saved table under persistentDataPath: a "key<tab>value" line each, both escaped.
    internal static class SaveFile
    {
        internal static Dictionary<string, string> Read(string name)
        {
            var values = new Dictionary<string, string>();
            string file = Path.Combine(Application.persistentDataPath, name);
            if (!File.Exists(file)) return values;
            foreach (var line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
            }
            return values;
        }

        internal static void Write<T>(string name, Dictionary<string, T> values)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, name), values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load() => values = SaveFile.Read("playerprefs.txt");
        static void Save() => SaveFile.Write("playerprefs.txt", values);

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Each Set and DeleteAll writes the whole file at once, unlike Unity, which keeps changes
        /// in memory until PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static class Application
    {
        /// <summary>
        /// A relative folder name here, unlike Unity, where it is an absolute path chosen per
        /// platform.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = "save";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open url: " + url);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            Engine.log.Add(line);
            if (Engine.echo) Console.WriteLine("log: " + line);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a 1080 by 1920 portrait screen, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever be down here, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Takes the first enabled camera on an active object with no tag check, unlike Unity,
        /// which looks for a camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        /// <summary>
        /// Always maps as an unrotated orthographic camera, ignoring the orthographic flag and the
        /// camera's rotation, which Unity takes into account.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No clip plays and isPlaying stays true until Stop, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("sound: " + name); }
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Mesh : Object { }
    public class Sprite : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class SpriteRenderer : Behaviour { public Sprite sprite; public Color color = Color.white; }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Reads a data file shipped beside the program under Resources/, any extension.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            // Only TextAsset loads here; every other type gives null, unlike Unity, which also
            // loads sprites, prefabs and other assets.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : (T)(Object)new TextAsset { objectName = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) };
        }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>
        /// Copies nothing, unlike Unity, which reads from the active render target, so the texture
        /// stays blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // A real PNG of the blank screen: black RGB pixels.
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new MemoryStream();
            WriteInt(ihdr, width); WriteInt(ihdr, height);
            ihdr.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", ihdr.ToArray());
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row);
            }
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(Stream s, int v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            uint crc = 0xffffffff;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(s, (int)~crc);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; } = new NoPlatform();
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        // Before a platform is activated: nobody can sign in.
        internal sealed class NoPlatform : SocialPlatforms.ISocialPlatform, SocialPlatforms.ILocalUser
        {
            public SocialPlatforms.ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ReportProgress(string id, double progress, Action<bool> callback) => callback(false);
            public void ShowLeaderboardUI() { }
            public void ShowAchievementsUI() { }
        }
    }

    // The phone's side: logs each call, keeps granted permissions, answers through SendMessage to
    // the GameObject named AndroidNativeActivity.
    public class AndroidJavaClass : IDisposable
    {
        internal static readonly HashSet<string> granted = new HashSet<string>();
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void Dispose() { }

        public T CallStatic<T>(string method, params object[] args) => (T)Run(method, args);
        public void CallStatic(string method, params object[] args) => Run(method, args);

        object Run(string method, object[] args)
        {
            if (args.Length == 1 && args[0] is string[] arr) args = arr;
            string shown = method == "shareImage" ? args[0] + " | " + args[1] + " | " + PngSize((string)args[2]) : string.Join(", ", args);
            Debug.Log("android: " + className + "." + method + "(" + shown + ")");
            var activity = GameObject.Find("AndroidNativeActivity");
            switch (method)
            {
                case "hasPermission": return granted.Contains((string)args[0]);
                case "isPermissionDeniedForever": return false;
                // The stub grants every request at once and answers through SendMessage before
                // returning, with no dialog, whereas the real class calls into Java and the answer
                // comes later.
                case "requestPermission":
                    granted.Add((string)args[0]);
                    activity?.SendMessage("_OnPermissionGranted", args[0]);
                    return null;
                case "showAlertDialog": activity?.SendMessage("_OnClickPositiveButton"); return null;
                case "quitApplication": Engine.quitRequested = true; return null;
            }
            return null;
        }

        static string PngSize(string base64)
        {
            byte[] png = Convert.FromBase64String(base64);
            int W(int o) => png[o] << 24 | png[o + 1] << 16 | png[o + 2] << 8 | png[o + 3];
            return "png " + W(16) + "x" + W(20) + ", " + png.Length + " bytes";
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the start of the next frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Only logs the event name and data; nothing is sent anywhere.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null) =>
            Debug.Log("analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
    }
}
