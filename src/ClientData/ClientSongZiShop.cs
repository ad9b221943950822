using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The pine nut (song zi) shop: it opens once the role reaches the shop table's unlock level,
    /// and its button in the world window shows a red point from then on.
    /// </summary>
    public class ClientSongZiShop : CSingleton<ClientSongZiShop>, IClentDataProcesser
    {
        public const string clientSongZiShopIsShow = "clientSongZiShopIsShow";

        private bool m_isOpen = false;
        private bool m_isShowRedPoint = false;

        public bool isOpen
        {
            get { return m_isOpen; }
        }

        public bool ShowRedPoint
        {
            get { return m_isShowRedPoint; }
        }

        public void RegisterMessage()
        {
            Messenger<ushort, ushort>.AddListener("OnRefreshLevel", OnRefreshLevel);
        }

        public void RemoveMessage()
        {
            Messenger<ushort, ushort>.RemoveListener("OnRefreshLevel", OnRefreshLevel);
        }

        public void ClearData()
        {
            m_isOpen = false;
            m_isShowRedPoint = false;
        }

        public void Update()
        {
        }

        private void OnRefreshLevel(ushort oldLevel, ushort newLevel)
        {
            Config_t_pinenuts_shop config = Config_t_pinenuts_shop.Singleton;
            if (m_isOpen || config == null || config.Array == null || config.Array.Length == 0)
                return;
            if (newLevel >= config.Array[0].f_UnlockLevel)
            {
                m_isOpen = true;
                m_isShowRedPoint = true;
                Messenger<bool>.Broadcast(clientSongZiShopIsShow, true);
            }
        }
    }
}
