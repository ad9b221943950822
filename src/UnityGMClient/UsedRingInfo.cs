namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a ring item given at a wedding (its single id) and the partner it was given
    /// with; its fields travel in the order declared.
    /// </summary>
    public class UsedRingInfo
    {
        public long m_nSingleID;
        public uint m_nCoupleID;
        public string m_strCoupleName = "";

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nSingleID);
            DataOut.PutUInt(m_nCoupleID);
            DataOut.PutString(m_strCoupleName);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nSingleID = DataIn.GetLong();
            m_nCoupleID = DataIn.GetUInt();
            m_strCoupleName = DataIn.GetPerfixString();
            return true;
        }
    }
}
