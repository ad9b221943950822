namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_HomeSellItems : GameMsgBase
    {
        public List<HomeItemInfo> m_listInfo = new List<HomeItemInfo>();

        public GameMsg_C2S_HomeSellItems() : base(GameMsgType.MSG_C2S_HomeSellItems)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listInfo.Count);
            foreach (HomeItemInfo item in m_listInfo)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listInfo.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                HomeItemInfo info = new HomeItemInfo();
                info.doDecode(DataIn);
                m_listInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_HomeSellItems();
        }
    }
}
