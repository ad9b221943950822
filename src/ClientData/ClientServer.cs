using System.Collections.Generic;
using System.IO;
using Common.Messenger;
using SimpleJSON;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The server list and the server that the player picked. The list comes from the setting
    /// file server_list.json in the data folder, and is replaced when a fresh list is fetched.
    /// </summary>
    public class ClientServer : CSingleton<ClientServer>
    {
        public const string ServerListFile = "server_list.json";

        private List<ServerData> m_ServerList = new List<ServerData>();
        private ServerData m_SelectServer;

        public ClientServer()
        {
            string path = Path.Combine(Application.dataPath, ServerListFile);
            if (File.Exists(path))
            {
                UpdateData(File.ReadAllText(path));
            }
            Messenger<ServerData>.AddListener(BaseEvent.OnServerSelect, OnServerSelect);
        }

        /// <summary>
        /// Reads a JSON array of servers. The picked server stays picked when the new list still
        /// has its id; else the first server is picked.
        /// </summary>
        public void UpdateData(string json)
        {
            JSONNode array = JSON.Parse(json);
            List<ServerData> list = new List<ServerData>();
            for (int i = 0; array != null && i < array.Count; i++)
            {
                JSONNode node = array[i];
                ServerData sd = new ServerData();
                sd.id = (uint)node["id"].AsInt;
                sd.name = node["name"].Value;
                sd.ip = node["ip"].Value;
                sd.port = node["port"].AsInt;
                sd.bserver = node["bserver"].Value;
                sd.label = node["label"].Value;
                sd.serverStatus = node["status"].AsInt;
                list.Add(sd);
            }
            uint selectId = m_SelectServer != null ? m_SelectServer.id : 0;
            m_ServerList = list;
            m_SelectServer = list.Find(s => s.id == selectId);
            if (m_SelectServer == null && list.Count > 0)
            {
                m_SelectServer = list[0];
            }
        }

        public List<ServerData> GetServerData()
        {
            return m_ServerList;
        }

        public ServerData GetSelectServer()
        {
            return m_SelectServer;
        }

        public bool CanLogin(ServerData _sd)
        {
            return _sd != null && _sd.serverStatus != ServerData.StatusMaintain;
        }

        private void OnServerSelect(ServerData _sd)
        {
            m_SelectServer = _sd;
        }
    }
}
