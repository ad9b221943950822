namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the popularity ranking, each row with its player's profile; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetPopularityRankRes : GameMsgBase
    {
        public List<PopularityRankData> m_listRank = new List<PopularityRankData>();

        public GameMsg_S2C_GetPopularityRankRes() : base(GameMsgType.MSG_S2C_GetPopularityRankRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRank.Count);
            foreach (PopularityRankData row in m_listRank)
            {
                DataOut.PutUInt(row._Ranking);
                DataOut.PutUInt(row._PopularityValue);
                GameMsg_S2C_GetOtherPlayerInfoRes.EncodeInfo(DataOut, row._OtherPlayer);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRank.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PopularityRankData row = new PopularityRankData();
                row._Ranking = DataIn.GetUInt();
                row._PopularityValue = DataIn.GetUInt();
                row._OtherPlayer = GameMsg_S2C_GetOtherPlayerInfoRes.DecodeInfo(DataIn);
                row._RoleID = row._OtherPlayer.RoleID;
                m_listRank.Add(row);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPopularityRankRes();
        }
    }
}
