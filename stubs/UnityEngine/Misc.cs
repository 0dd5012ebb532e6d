// Stand-in for UnityEngine's static services and small types: Application, Screen, SystemInfo,
// Input, Debug, Random, Network, the Android bridge (no Android here: calls do nothing, but the
// Wandoujia SDK's init reports that it finished), attributes and enums. Settings come from environment variables: GAME_PLATFORM, GAME_LANGUAGE, GAME_USERDATA.
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Env GAME_PLATFORM as a RuntimePlatform name, else WindowsPlayer.</summary>
        public static RuntimePlatform platform
        {
            get { RuntimePlatform p; return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), true, out p) ? p : RuntimePlatform.WindowsPlayer; }
        }

        /// <summary>Env GAME_LANGUAGE as a SystemLanguage name, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { SystemLanguage l; return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out l) ? l : SystemLanguage.English; }
        }

        /// <summary>Env GAME_USERDATA, else ./userdata (made if missing).</summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_USERDATA");
                string path = Path.GetFullPath(string.IsNullOrEmpty(env) ? "userdata" : env);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The folder that holds the Resources folder.</summary>
        public static string dataPath
        {
            get { string r = Engine.ResourcesPath; return r == null ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(Path.GetFullPath(r).TrimEnd(Path.DirectorySeparatorChar)); }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void Quit() { Engine.QuitRequested = true; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Nothing is drawn, so there is nothing to capture.</summary>
        public static void CaptureScreenshot(string filename) { }

        /// <summary>Loads the scene at the end of this frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.QueueLoad(levelName); }

        public static void LoadLevel(string levelName) { Engine.QueueLoad(levelName); }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10 }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>This machine: its id is the MD5 of its name; headless there is no graphics device.</summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); } }
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture.ToString(); } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
    }

    /// <summary>Nothing is ever pressed.</summary>
    public static class Input
    {
        static KeyCode pressed;
        static int pressedFrame = -1;

        /// <summary>True in the frame after the host's Press (the Back key of a device is Escape).</summary>
        public static bool GetKeyDown(KeyCode key) { return key == pressed && Time.frameCount == pressedFrame; }

        /// <summary>Host API: the key goes down in the next frame.</summary>
        public static void Press(KeyCode key) { pressed = key; pressedFrame = Time.frameCount + 1; }

        /// <summary>A new run: no key pending (frames count from 0 again).</summary>
        internal static void EngReset() { pressedFrame = -1; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>min and max both inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    /// <summary>This machine as a network player: the loopback address.</summary>
    public struct NetworkPlayer
    {
        static readonly string id = Guid.NewGuid().ToString("N");
        public string ipAddress { get { return IPAddress.Loopback.ToString(); } }
        public string externalIP { get { return IPAddress.Loopback.ToString(); } }
        public string guid { get { return id; } }
    }

    /// <summary>
    /// Java object on Android. There is no Android here: calls do nothing and return default, or a plain Java object as this one.
    /// The Wandoujia SDK's init ("wdjInit") finishes at once: its Java side tells GlobalModule by a Unity message.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public FieldType GetStatic<FieldType>(string fieldName) { return Nothing<FieldType>(); }
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "wdjInit") GameObject.Find("GlobalModule").SendMessage("WdjInitSuccess", "");
        }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Nothing<ReturnType>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Nothing<ReturnType>(); }
        static T Nothing<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public delegate void AndroidJavaRunnable();

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}

namespace UnityEngine.UI { }

namespace UnityEngine.Events { }

namespace UnityEngine.SceneManagement { }
