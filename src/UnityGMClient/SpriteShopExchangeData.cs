namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// How often a spirit shop entry has been exchanged: m_nType 1 counts all time
    /// (m_nTotalTimes), 2 this week (m_nWeekTimes). Its fields travel in the order declared.
    /// </summary>
    public class SpriteShopExchangeData
    {
        public uint m_nExchangeID;
        public byte m_nType;
        public uint m_nTotalTimes;
        public uint m_nWeekTimes;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExchangeID);
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nTotalTimes);
            DataOut.PutUInt(m_nWeekTimes);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUInt();
            m_nType = DataIn.GetByte();
            m_nTotalTimes = DataIn.GetUInt();
            m_nWeekTimes = DataIn.GetUInt();
            return true;
        }
    }
}
