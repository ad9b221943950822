namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the watering's result code and the rewards it gave; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WaterMarryTreeRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();

        public GameMsg_S2C_WaterMarryTreeRes() : base(GameMsgType.MSG_S2C_WaterMarryTreeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listReward.Count);
            for (int i = 0; i < m_listReward.Count; ++i)
            {
                m_listReward[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listReward.Clear();
            ushort rewardCount = DataIn.GetUShort();
            for (int i = 0; i < rewardCount; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_listReward.Add(elem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WaterMarryTreeRes();
        }
    }
}
