namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_RankRes : GameMsgBase
    {
        public List<CRankRowInfo> m_listRowInfo = new List<CRankRowInfo>();
        public uint m_nTotalCount;
        public uint m_nMyRank;
        public uint m_nMyValue;

        public GameMsg_S2C_DanceParty_RankRes() : base(GameMsgType.MSG_S2C_DanceParty_RankRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRowInfo.Count);
            foreach (CRankRowInfo item in m_listRowInfo)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nTotalCount);
            DataOut.PutUInt(m_nMyRank);
            DataOut.PutUInt(m_nMyValue);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRowInfo.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CRankRowInfo info = new CRankRowInfo();
                info.doDecode(DataIn);
                m_listRowInfo.Add(info);
            }
            m_nTotalCount = DataIn.GetUInt();
            m_nMyRank = DataIn.GetUInt();
            m_nMyValue = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_RankRes();
        }
    }
}
