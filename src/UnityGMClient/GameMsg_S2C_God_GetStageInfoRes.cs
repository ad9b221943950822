namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the members' ranking at an offering stage, best first; its fields
    /// travel in the order declared, the list after its ushort count.
    /// </summary>
    public class GameMsg_S2C_God_GetStageInfoRes : GameMsgBase
    {
        public List<SacrificeRankInfo> m_listRank = new List<SacrificeRankInfo>();

        public GameMsg_S2C_God_GetStageInfoRes() : base(GameMsgType.MSG_S2C_God_GetStageInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRank.Count);
            foreach (SacrificeRankInfo rank in m_listRank)
            {
                rank.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRank.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                SacrificeRankInfo rank = new SacrificeRankInfo();
                rank.doDecode(DataIn);
                m_listRank.Add(rank);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_GetStageInfoRes();
        }
    }
}
