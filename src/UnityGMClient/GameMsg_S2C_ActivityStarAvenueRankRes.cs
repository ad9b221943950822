namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the role's own rank (0
    /// when it is not ranked) and the rows of the page asked for.
    /// </summary>
    public class GameMsg_S2C_ActivityStarAvenueRankRes : GameMsgBase
    {
        public uint m_nMyRank;
        public List<CStarAvenueRankRow> m_listRows = new List<CStarAvenueRankRow>();

        public GameMsg_S2C_ActivityStarAvenueRankRes() : base(GameMsgType.MSG_S2C_ActivityStarAvenueRankRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMyRank);
            DataOut.PutUShort((ushort)m_listRows.Count);
            foreach (CStarAvenueRankRow item in m_listRows)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMyRank = DataIn.GetUInt();
            m_listRows.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CStarAvenueRankRow item = new CStarAvenueRankRow();
                item.doDecode(DataIn);
                m_listRows.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivityStarAvenueRankRes();
        }
    }
}
