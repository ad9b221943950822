namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the popularity ranking, each row with its player's profile; its
    /// fields travel in the order declared.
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
            foreach (PopularityRankData item in m_listRank)
            {
                DataOut.PutUInt(item._Ranking);
                DataOut.PutUInt(item._RoleID);
                DataOut.PutUInt(item._PopularityValue);
                GameMsg_S2C_GetOtherPlayerInfoRes.Encode(DataOut, item._OtherPlayer);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRank.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PopularityRankData item = new PopularityRankData();
                item._Ranking = DataIn.GetUInt();
                item._RoleID = DataIn.GetUInt();
                item._PopularityValue = DataIn.GetUInt();
                item._OtherPlayer = GameMsg_S2C_GetOtherPlayerInfoRes.Decode(DataIn);
                m_listRank.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPopularityRankRes();
        }
    }
}
