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
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                m_listGift.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mall_BuyRes();
        }
    }
}
