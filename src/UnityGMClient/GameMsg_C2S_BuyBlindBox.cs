namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BuyBlindBox : GameMsgBase
    {
        public ushort m_nSeriesID;
        public List<ushort> m_listSlot = new List<ushort>();
        public uint m_nCouponID;

        public GameMsg_C2S_BuyBlindBox() : base(GameMsgType.MSG_C2S_BuyBlindBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSeriesID);
            DataOut.PutUShort((ushort)m_listSlot.Count);
            foreach (ushort item in m_listSlot)
            {
                DataOut.PutUShort(item);
            }
            DataOut.PutUInt(m_nCouponID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSeriesID = DataIn.GetUShort();
            m_listSlot.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listSlot.Add(DataIn.GetUShort());
            }
            m_nCouponID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BuyBlindBox();
        }
    }
}
