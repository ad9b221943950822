namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one blind box the player holds: its id, its style (t_blindbox) and whether
    /// it is opened (in the show case) or not; its fields travel in the order declared.
    /// </summary>
    public class BlindBoxInfo
    {
        public uint m_nID;
        public uint m_nType;
        public bool m_bOpen;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutUInt(m_nType);
            DataOut.PutBool(m_bOpen);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_nType = DataIn.GetUInt();
            m_bOpen = DataIn.GetBool();
            return true;
        }
    }
}
