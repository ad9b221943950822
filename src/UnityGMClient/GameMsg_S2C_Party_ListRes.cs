namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_ListRes : GameMsgBase
    {
        public int m_nCurPage;
        public uint m_nTotalCount;
        public List<PartyBriefInfo> m_listParty = new List<PartyBriefInfo>();

        public GameMsg_S2C_Party_ListRes() : base(GameMsgType.MSG_S2C_Party_ListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nCurPage);
            DataOut.PutUInt(m_nTotalCount);
            DataOut.PutUShort((ushort)m_listParty.Count);
            foreach (PartyBriefInfo item in m_listParty)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetUInt();
            m_listParty.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                PartyBriefInfo item = new PartyBriefInfo();
                item.doDecode(DataIn);
                m_listParty.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_ListRes();
        }
    }
}
