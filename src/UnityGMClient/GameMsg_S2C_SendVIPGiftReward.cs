namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SendVIPGiftReward : GameMsgBase
    {
        public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();

        public GameMsg_S2C_SendVIPGiftReward() : base(GameMsgType.MSG_S2C_SendVIPGiftReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Rewards.Count);
            foreach (RewardItemElem item in m_Rewards)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Rewards.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                RewardItemElem item1 = new RewardItemElem();
                item1.doDecode(DataIn);
                m_Rewards.Add(item1);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendVIPGiftReward();
        }
    }
}
