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

        [Fact]
        public void MallPricesTakeTheDiscountAndSortTheLongestTimeLimitFirst()
        {
            // The three time limits of one goods, as ClientGoodsData.Create makes them from the
            // mall's data: 20% off, and a carnival price that stays unused while the carnival
            // is closed.
            ClientGoodsPrices week = ClientGoodsPrices.Create(200, ePriceType.ePriceType_SevenDay, MallCurrencyType.MallCurrencyType_Gem, 80, 50);
            ClientGoodsPrices month = ClientGoodsPrices.Create(500, ePriceType.ePriceType_ThirtyDay, MallCurrencyType.MallCurrencyType_Gem, 80, 50);
            ClientGoodsPrices forever = ClientGoodsPrices.Create(999, ePriceType.ePriceType_Permanent, MallCurrencyType.MallCurrencyType_Pt, 100, 100);
            Assert.False(ClientActivity.Singleton.CarnivalOpen);
            Assert.Equal(200u, week.OriginalPrice);
            Assert.Equal(160u, week.CurrentPrice);
            Assert.Equal(400u, month.CurrentPrice);
            Assert.Equal(999u, forever.CurrentPrice);

            System.Collections.Generic.List<ClientGoodsPrices> prices = new System.Collections.Generic.List<ClientGoodsPrices>() { week, forever, month };
            prices.Sort();
            Assert.Equal(new[] { ePriceType.ePriceType_Permanent, ePriceType.ePriceType_ThirtyDay, ePriceType.ePriceType_SevenDay },
                prices.ConvertAll(p => p.PriceType).ToArray());
        }
    }
}
