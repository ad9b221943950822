namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Mall_Buy : GameMsgBase
    {
        public uint m_nBuyType;
        public List<BuyItem> m_listItems = new List<BuyItem>();

        public GameMsg_C2S_Mall_Buy() : base(GameMsgType.MSG_C2S_Mall_Buy)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBuyType);
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (BuyItem item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBuyType = DataIn.GetUInt();
            m_listItems.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BuyItem info = new BuyItem();
                info.doDecode(DataIn);
                m_listItems.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Mall_Buy();
        }
    }
}
