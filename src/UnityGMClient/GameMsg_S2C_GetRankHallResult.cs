namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the rank hall's players
    /// on the podium, by rank type.
    /// </summary>
    public class GameMsg_S2C_GetRankHallResult : GameMsgBase
    {
        public Dictionary<byte, List<CRankHallPlayerInfo>> m_mapRankHall = new Dictionary<byte, List<CRankHallPlayerInfo>>();

        public GameMsg_S2C_GetRankHallResult() : base(GameMsgType.MSG_S2C_GetRankHallResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapRankHall.Count);
            foreach (KeyValuePair<byte, List<CRankHallPlayerInfo>> rank in m_mapRankHall)
            {
                DataOut.PutByte(rank.Key);
                DataOut.PutUShort((ushort)rank.Value.Count);
                foreach (CRankHallPlayerInfo item in rank.Value)
                {
                    item.doEncode(DataOut);
                }
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapRankHall.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                byte type = DataIn.GetByte();
                List<CRankHallPlayerInfo> list = new List<CRankHallPlayerInfo>();
                ushort cnt2 = DataIn.GetUShort();
                for (int i2 = 0; i2 < cnt2; ++i2)
                {
                    CRankHallPlayerInfo item2 = new CRankHallPlayerInfo();
                    item2.doDecode(DataIn);
                    list.Add(item2);
                }
                m_mapRankHall[type] = list;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRankHallResult();
        }
    }
}
