namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A code of 0 is success:
    /// the reward of that index is claimed and its items are given.
    /// </summary>
    public class GameMsg_S2C_GetActivitySpriteHatchPoolRewardRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public byte m_nID;
        public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_GetActivitySpriteHatchPoolRewardRes() : base(GameMsgType.MSG_S2C_GetActivitySpriteHatchPoolRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutByte(m_nID);
            DataOut.PutUShort((ushort)m_listRewards.Count);
            foreach (RewardItemElem item in m_listRewards)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nID = DataIn.GetByte();
            m_listRewards.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listRewards.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivitySpriteHatchPoolRewardRes();
        }
    }
}
