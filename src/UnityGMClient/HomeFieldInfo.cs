namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: a field of the courtyard, the seed
    /// planted in it (0 when empty) and when it ripens (server time).
    /// </summary>
    public class HomeFieldInfo
    {
        public uint m_nFieldID;
        public uint m_nSeedID;
        public uint m_nMatureTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFieldID);
            DataOut.PutUInt(m_nSeedID);
            DataOut.PutUInt(m_nMatureTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nFieldID = DataIn.GetUInt();
            m_nSeedID = DataIn.GetUInt();
            m_nMatureTime = DataIn.GetUInt();
            return true;
        }
    }
}
