namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetADGiftRewardRes : GameMsgBase
    {
        public List<RewardItemElem> m_listReward = new List<RewardItemElem>();
        public uint m_nMsgCode;

        public GameMsg_S2C_GetADGiftRewardRes() : base(GameMsgType.MSG_S2C_GetADGiftRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listReward.Count);
            foreach (RewardItemElem item in m_listReward)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listReward.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                RewardItemElem item1 = new RewardItemElem();
                item1.doDecode(DataIn);
                m_listReward.Add(item1);
            }
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetADGiftRewardRes();
        }
    }
}
