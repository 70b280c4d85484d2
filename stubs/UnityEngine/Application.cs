// Stand-in for Unity's UnityEngine.Application: paths, product data, quit, and the log event Debug feeds.
using System;
using System.IO;

namespace UnityEngine
{
    public partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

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
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", productName);
                    Directory.CreateDirectory(path);
                    s_persistentDataPath = path;
                }
                return s_persistentDataPath;
            }
        }

        internal static void ResetPaths() { s_persistentDataPath = null; }

        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.DefaultCompany.Game"; } }
        public static string productName { get { return "Game"; } }
        public static int targetFrameRate { get; set; }

        /// <summary>Sends OnApplicationQuit, saves PlayerPrefs and tells the host to stop.</summary>
        public static void Quit()
        {
            if (Host.quitRequested) return;
            Host.quitRequested = true;
            Host.Quit();
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>Debug's output: the line goes to the console, then to the listeners.</summary>
        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            Console.Out.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + condition);
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }
}
