namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: how many times a recharge was bought; its fields travel in the order
    /// declared.
    /// </summary>
    public class RechargeBuyCount
    {
        public uint m_nChargeID;
        public ushort m_nCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nChargeID);
            DataOut.PutUShort(m_nCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nChargeID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            return true;
        }
    }
}
