// Stand-in for Unity's UnityEngine.Application: paths, product data, quit, and the log event Debug feeds.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        private static string s_persistentDataPath;

        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else one under the user's home; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", companyName, productName);
                    Directory.CreateDirectory(path);
                    s_persistentDataPath = path;
                }
                return s_persistentDataPath;
            }
        }

        internal static void ResetPaths() { s_persistentDataPath = null; }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static string temporaryCachePath
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get; internal set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static string identifier { get { return "com.DefaultCompany.Game"; } }
        public static string productName { get { return "Game"; } }
        public static string companyName { get { return "DefaultCompany"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get; set; }
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        static Application()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
        }

        /// <summary>Sends OnApplicationQuit, saves PlayerPrefs and tells the host to stop.</summary>
        public static void Quit()
        {
            if (Host.quitRequested) return;
            Host.quitRequested = true;
            Host.Quit();
        }

        public static void Quit(int exitCode) { Quit(); }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            var prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.Out.WriteLine(prefix + condition);
            var threaded = logMessageReceivedThreaded;
            if (threaded != null) threaded(condition, stackTrace, type);
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }
}
