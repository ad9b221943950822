// The host's part of the Unity engine, which is not rebuilt: a console player that builds the
// objects the code finds in the first scene, adds Main, runs the frame loop and prints the log.
// Usage: Player [--frames N] [--seconds S] [--fps F] [--input FILE]
// It ends after N frames or S seconds of game time (default 300 frames), or when the game quits.
// With --input (a file, or - for the console) it runs the user's commands instead (Input.cs).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 300;
            float seconds = -1f, fps = 30f;
            string input = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                var value = args[i + 1];
                switch (args[i])
                {
                    case "--frames": frames = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "--seconds": seconds = float.Parse(value, CultureInfo.InvariantCulture); frames = int.MaxValue; break;
                    case "--fps": fps = float.Parse(value, CultureInfo.InvariantCulture); break;
                    case "--input": input = value; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            SetPaths();
            Application.logMessageReceived += PrintLog;

            Scene.Build();
            var dt = 1f / fps;
            var clock = Stopwatch.StartNew();
            int frame = 0;
            Action<int> runFrames = count =>
            {
                for (int end = frame + count; frame < end && !Application.quitRequested; frame++)
                {
                    if (seconds >= 0f && UnityEngine.Time.time >= seconds) break;
                    EngineLoop.Frame(dt);
                    var wait = (frame + 1) * dt - clock.Elapsed.TotalSeconds;
                    if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            };
            if (input == null) runFrames(frames);
            else using (var reader = input == "-" ? Console.In : File.OpenText(input)) Input.Run(reader, runFrames);
            PlayerPrefs.Save();
            Console.WriteLine("[player] ran " + UnityEngine.Time.frameCount + " frames");
            return 0;
        }

        /// <summary>The player's data is the repository's assets/ folder; saved settings go in a
        /// folder of this run's, unless the environment names others.</summary>
        static void SetPaths()
        {
            if (Environment.GetEnvironmentVariable("UNITY_DATA_PATH") == null)
            {
                var dir = AppContext.BaseDirectory;
                while (dir != null && !Directory.Exists(Path.Combine(dir, "assets")) && !File.Exists(Path.Combine(dir, "README.md")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir ?? Environment.CurrentDirectory, "assets"));
            }
            if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "player-persistent"));
        }

        static void PrintLog(string condition, string stackTrace, LogType type)
        {
            var line = "[" + type + "] " + condition;
            if (type == LogType.Exception || type == LogType.Error) Console.Error.WriteLine(line + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            else Console.WriteLine(line);
        }
    }
}
