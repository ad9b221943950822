namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a couple action (posture card) the couple owns: its id, the item it comes
    /// from, whether it is in use and when it expires (server time, 0: never); its fields travel in
    /// the order declared.
    /// </summary>
    public class CoupleAction
    {
        public uint m_nID;
        public uint m_nItemID;
        public bool m_bUsed;
        public uint m_nExpiredTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutUInt(m_nItemID);
            DataOut.PutBool(m_bUsed);
            DataOut.PutUInt(m_nExpiredTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            m_bUsed = DataIn.GetBool();
            m_nExpiredTime = DataIn.GetUInt();
            return true;
        }
    }
}
