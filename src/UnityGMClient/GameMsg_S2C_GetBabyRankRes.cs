namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the page's rows, how
    /// many rows the ranking has and the player's rank (0 when not on it).
    /// </summary>
    public class GameMsg_S2C_GetBabyRankRes : GameMsgBase
    {
        public List<CBabyRankClientInfo> m_listRank = new List<CBabyRankClientInfo>();
        public ushort m_nTotal;
        public uint m_nMyRank;

        public GameMsg_S2C_GetBabyRankRes() : base(GameMsgType.MSG_S2C_GetBabyRankRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRank.Count);
            foreach (CBabyRankClientInfo item in m_listRank)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort(m_nTotal);
            DataOut.PutUInt(m_nMyRank);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRank.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                CBabyRankClientInfo info = new CBabyRankClientInfo();
                info.doDecode(DataIn);
                m_listRank.Add(info);
            }
            m_nTotal = DataIn.GetUShort();
            m_nMyRank = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBabyRankRes();
        }
    }
}
