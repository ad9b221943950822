namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: an ad gift activity: when it ends (server time, seconds) and which of its
    /// rewards it gives; its fields travel in the order declared.
    /// </summary>
    public class ActivityADGifit
    {
        public uint m_nEndTime;
        public uint m_nRewardNum;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nEndTime);
            DataOut.PutUInt(m_nRewardNum);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nEndTime = DataIn.GetUInt();
            m_nRewardNum = DataIn.GetUInt();
            return true;
        }
    }
}
