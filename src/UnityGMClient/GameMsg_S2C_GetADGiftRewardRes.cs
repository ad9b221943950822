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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listReward.Add(info);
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
