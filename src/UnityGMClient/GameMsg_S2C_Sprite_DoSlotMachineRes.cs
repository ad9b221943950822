namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Sprite_DoSlotMachineRes : GameMsgBase
    {
        public uint m_nRes;
        public byte m_nRewardLv;
        public List<RewardItemElem> m_listItems = new List<RewardItemElem>();
        public byte m_nLeftCount;

        public GameMsg_S2C_Sprite_DoSlotMachineRes() : base(GameMsgType.MSG_S2C_Sprite_DoSlotMachineRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutByte(m_nRewardLv);
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (RewardItemElem item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutByte(m_nLeftCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nRewardLv = DataIn.GetByte();
            m_listItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listItems.Add(info);
            }
            m_nLeftCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_DoSlotMachineRes();
        }
    }
}
