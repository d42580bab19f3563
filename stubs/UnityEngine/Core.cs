// Stand-in for the Unity engine (no renderer): time, platform, input, console, PlayerPrefs, WWW
// and the plain value types, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly double startupTime = (DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
        static float frameTime;
        static float lastFrameTime;

        /// <summary>
        /// Seconds since the process started.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)(startupTime + clock.Elapsed.TotalSeconds); } }

        /// <summary>
        /// Time at the start of the current frame.
        /// </summary>
        public static float time { get { return frameTime; } }

        /// <summary>
        /// Real time between the start of the frame before and this one.
        /// </summary>
        public static float deltaTime { get { return frameTime - lastFrameTime; } }

        internal static int frameCount { get; private set; }

        internal static void NextFrame()
        {
            lastFrameTime = frameCount == 0 ? realtimeSinceStartup : frameTime;
            frameTime = realtimeSinceStartup;
            frameCount++;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color white { get { return new Color(1, 1, 1); } }

        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    [Serializable]
    public class RectOffset
    {
        public int top;
        public int bottom;
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }

        public static int height { get { return 1280; } }
    }

    public enum KeyCode
    {
        Space = 32,
        RightControl = 305,
        LeftControl = 306
    }

    public static class Input
    {
        /// <summary>
        /// Keys held down; there is no keyboard, so it stays empty unless a caller holds one.
        /// </summary>
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    /// <summary>
    /// A desktop player: not the editor, not a web build, not a mobile one.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isEditor { get { return false; } }

        public static bool isWebPlayer { get { return false; } }

        public static bool isMobilePlatform { get { return false; } }

        public static string version { get { return "1.0.0"; } }

        /// <summary>
        /// Only a web build has a page address.
        /// </summary>
        public static string absoluteURL { get { return string.Empty; } }

        /// <summary>
        /// There is no page to run script in outside a web build.
        /// </summary>
        public static void ExternalEval(string script)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>
    /// Kept in a JSON file, so a restarted game finds what was saved: the path comes from the
    /// PLAYERPREFS_FILE environment variable, else playerprefs.json in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            string temporary = FilePath + ".tmp";
            File.WriteAllText(temporary, JsonSerializer.Serialize(Values));
            File.Move(temporary, FilePath, true);
        }
    }

    /// <summary>
    /// An HTTP GET done in the background; it goes through the proxy that the standard
    /// http_proxy variable names.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool finished;
        string body = string.Empty;
        string failure;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        public bool isDone { get { return finished; } }

        public string text { get { return body; } }

        /// <summary>
        /// Null unless the request failed.
        /// </summary>
        public string error { get { return failure; } }

        async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finished = true;
        }
    }

    /// <summary>
    /// Compiled only: the Android branch never runs on this platform.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new PlatformNotSupportedException("Android Java is not available on this platform.");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("Android Java is not available on this platform.");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A blank image: there is no renderer.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    /// <summary>
    /// There is no sound device: playing only marks the source as playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Music playing");
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera);
    }
}
