// A stand-in for the game's server, written from the client's calls: see GameServer.cs.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// GameServer [port]: listens on 127.0.0.1 at the port given, else at the first entry's
        /// port of assets/server_list.json (the client's server list), until stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : PortFromServerList();
            GameServer server = new GameServer(port);
            server.Start();
            Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }

        private static int PortFromServerList()
        {
            string path = FindServerList();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                return doc.RootElement[0].GetProperty("port").GetInt32();
            }
        }

        /// <summary>
        /// The data folder is UNITY_DATA_PATH, else the first assets/ found from the current
        /// folder upward.
        /// </summary>
        private static string FindServerList()
        {
            string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
            if (!string.IsNullOrEmpty(dataPath))
            {
                return Path.Combine(dataPath, "server_list.json");
            }
            for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "assets", "server_list.json");
                if (File.Exists(path))
                {
                    return path;
                }
            }
            throw new FileNotFoundException("assets/server_list.json not found; give the port on the command line");
        }
    }
}
