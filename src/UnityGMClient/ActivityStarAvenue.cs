namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class ActivityStarAvenue
    {
        public uint m_nLevel;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nLevel);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUInt();
            return true;
        }
    }
}
