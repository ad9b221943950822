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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_Rewards.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendVIPGiftReward();
        }
    }
}
