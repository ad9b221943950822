namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetGrowthLineInfoRes : GameMsgBase
    {
        public List<uint> m_listGetReward = new List<uint>();
        public List<uint> m_listUnGetReward = new List<uint>();

        public GameMsg_S2C_GetGrowthLineInfoRes() : base(GameMsgType.MSG_S2C_GetGrowthLineInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listGetReward.Count);
            foreach (uint item in m_listGetReward)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutUShort((ushort)m_listUnGetReward.Count);
            foreach (uint item in m_listUnGetReward)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listGetReward.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                uint item1 = DataIn.GetUInt();
                m_listGetReward.Add(item1);
            }
            m_listUnGetReward.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                uint item3 = DataIn.GetUInt();
                m_listUnGetReward.Add(item3);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetGrowthLineInfoRes();
        }
    }
}
