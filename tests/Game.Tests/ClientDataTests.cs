using System;
using System.IO;
using ClientData;
using Common.Messenger;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the client data classes keep, through the calls the game's own code makes.
    /// </summary>
    public class ClientDataTests
    {
        static ClientDataTests()
        {
            // The player's data folder is the repository's assets/.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_DATA_PATH")))
            {
                for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "assets", ClientServer.ServerListFile)))
                    {
                        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir.FullName, "assets"));
                        break;
                    }
                }
            }
        }

        [Fact]
        public void ServerListComesFromTheSettingAndFollowsThePickedServer()
        {
            ClientServer servers = new ClientServer();
            ServerData local = servers.GetSelectServer();
            Assert.Equal(servers.GetServerData()[0], local);
            Assert.Equal("127.0.0.1", local.ip);
            Assert.True(servers.CanLogin(local));

            // A fresh list, as the login window fetches when a server seems closed; the server
            // cell then picks the second server, which is under maintenance.
            servers.UpdateData("[{\"id\": 1, \"name\": \"A\", \"ip\": \"127.0.0.1\", \"port\": 28001},"
                + " {\"id\": 2, \"name\": \"B\", \"ip\": \"127.0.0.1\", \"port\": 28002, \"status\": 3}]");
            Assert.Equal(1u, servers.GetSelectServer().id);
            Messenger<ServerData>.Broadcast(BaseEvent.OnServerSelect, servers.GetServerData()[1]);
            Assert.Equal(28002, servers.GetSelectServer().port);
            Assert.False(servers.CanLogin(servers.GetSelectServer()));

            // The pick stays while the new list has it, else falls back to the first server.
            servers.UpdateData("[{\"id\": 2, \"name\": \"B\", \"ip\": \"127.0.0.1\", \"port\": 28002}]");
            Assert.Equal(2u, servers.GetSelectServer().id);
            Assert.True(servers.CanLogin(servers.GetSelectServer()));
            servers.UpdateData("[{\"id\": 3, \"name\": \"C\", \"ip\": \"127.0.0.1\", \"port\": 28003}]");
            Assert.Equal(3u, servers.GetSelectServer().id);
        }
    }
}
