namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Mall_BuyRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public byte m_nBuyType;
        public List<RewardItemElem> m_listGift = new List<RewardItemElem>();

        public GameMsg_S2C_Mall_BuyRes() : base(GameMsgType.MSG_S2C_Mall_BuyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutByte(m_nBuyType);
            DataOut.PutUShort((ushort)m_listGift.Count);
            foreach (RewardItemElem item in m_listGift)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nBuyType = DataIn.GetByte();
            m_listGift.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                RewardItemElem item3 = new RewardItemElem();
                item3.doDecode(DataIn);
                m_listGift.Add(item3);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mall_BuyRes();
        }
    }
}
