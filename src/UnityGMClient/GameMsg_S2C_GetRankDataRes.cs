namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the page's rows, how
    /// many rows the ranking has, the player's rank (0 when not on it) and their home value.
    /// </summary>
    public class GameMsg_S2C_GetRankDataRes : GameMsgBase
    {
        public List<CRankRowInfo> m_listRows = new List<CRankRowInfo>();
        public ushort m_nTotal;
        public uint m_nMyRank;
        public uint m_nMyHomeValue;

        public GameMsg_S2C_GetRankDataRes() : base(GameMsgType.MSG_S2C_GetRankDataRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRows.Count);
            foreach (CRankRowInfo item in m_listRows)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort(m_nTotal);
            DataOut.PutUInt(m_nMyRank);
            DataOut.PutUInt(m_nMyHomeValue);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRows.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CRankRowInfo info = new CRankRowInfo();
                info.doDecode(DataIn);
                m_listRows.Add(info);
            }
            m_nTotal = DataIn.GetUShort();
            m_nMyRank = DataIn.GetUInt();
            m_nMyHomeValue = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRankDataRes();
        }
    }
}
