namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the items given follow.
    /// </summary>
    public class GameMsg_S2C_Sprite_GetCarrySkillRewardRes : GameMsgBase
    {
        public uint m_nRes;
        public List<RewardItemElem> m_listItems = new List<RewardItemElem>();

        public GameMsg_S2C_Sprite_GetCarrySkillRewardRes() : base(GameMsgType.MSG_S2C_Sprite_GetCarrySkillRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (RewardItemElem item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_listItems.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItems.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_GetCarrySkillRewardRes();
        }
    }
}
