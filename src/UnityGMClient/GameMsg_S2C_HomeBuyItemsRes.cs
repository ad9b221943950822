namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the items bought.
    /// </summary>
    public class GameMsg_S2C_HomeBuyItemsRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<HomeItemInfo> m_listInfo = new List<HomeItemInfo>();

        public GameMsg_S2C_HomeBuyItemsRes() : base(GameMsgType.MSG_S2C_HomeBuyItemsRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listInfo.Count);
            foreach (HomeItemInfo item in m_listInfo)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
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
            return new GameMsg_S2C_HomeBuyItemsRes();
        }
    }
}
