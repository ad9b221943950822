// Stand-in for the Unity engine's Application: the player's paths, platform and log. The paths
// come from the environment variables UNITY_DATA_PATH and UNITY_PERSISTENT_DATA_PATH, which the
// host sets; they default to folders under the working directory.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get { return Folder("UNITY_DATA_PATH", "assets"); } }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static string persistentDataPath { get { return Folder("UNITY_PERSISTENT_DATA_PATH", "persistent"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static string version { get; set; } = "1.0.0";

        public static string identifier { get; set; } = "com.game.client";

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Set by Quit; the host ends its frame loop when it sees it.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>The URLs asked for, for the host to show: no browser opens.</summary>
        public static event Action<string> urlOpened;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            urlOpened?.Invoke(url);
        }

        public static void Quit() { quitRequested = true; }

        static int s_MainThread = -1;
        static readonly System.Collections.Concurrent.ConcurrentQueue<Action> s_OtherThreads = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        /// <summary>As in Unity, logMessageReceived comes on the main thread only: a log from
        /// another thread waits for the next frame, which the loop's thread runs.</summary>
        internal static void DeliverLogs()
        {
            s_MainThread = Environment.CurrentManagedThreadId;
            Action log;
            while (s_OtherThreads.TryDequeue(out log)) log();
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            if (s_MainThread != -1 && s_MainThread != Environment.CurrentManagedThreadId)
            {
                s_OtherThreads.Enqueue(() => Log(condition, stackTrace, type));
                return;
            }
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        static string Folder(string variable, string fallback)
        {
            var path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, fallback);
            return Path.GetFullPath(path).Replace('\\', '/');
        }
    }
}
