namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a couple's diary: the days they checked in, the intimacy it has brought, and
    /// when each partner last checked in (server time, seconds); its fields travel in the order
    /// declared.
    /// </summary>
    public class CoupleDiary
    {
        public uint m_nCheckInCount;
        public uint m_nAccumIntimacy;
        public uint m_nMaleCheckInTime;
        public uint m_nFemaleCheckInTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCheckInCount);
            DataOut.PutUInt(m_nAccumIntimacy);
            DataOut.PutUInt(m_nMaleCheckInTime);
            DataOut.PutUInt(m_nFemaleCheckInTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nCheckInCount = DataIn.GetUInt();
            m_nAccumIntimacy = DataIn.GetUInt();
            m_nMaleCheckInTime = DataIn.GetUInt();
            m_nFemaleCheckInTime = DataIn.GetUInt();
            return true;
        }
    }
}
