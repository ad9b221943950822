namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: one star's sand and whether it is lit.
    /// </summary>
    public class StarSignRecord
    {
        public uint m_nStarID;
        public uint m_nCount;
        public bool bFinished;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nStarID);
            DataOut.PutUInt(m_nCount);
            DataOut.PutBool(bFinished);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nStarID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            bFinished = DataIn.GetBool();
            return true;
        }
    }
}
