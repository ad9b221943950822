namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one wishing well's free wishes (ClientData.eWishingWellType): how many are
    /// left and the time the next is free from; its fields travel in the order declared.
    /// </summary>
    public class WishingWellRecord
    {
        public byte m_nType;
        public uint m_LeftFreeCount;
        public uint m_LastFreeTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_LeftFreeCount);
            DataOut.PutUInt(m_LastFreeTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_LeftFreeCount = DataIn.GetUInt();
            m_LastFreeTime = DataIn.GetUInt();
            return true;
        }
    }
}
