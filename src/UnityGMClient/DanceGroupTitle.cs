namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class DanceGroupTitle
    {
        public uint m_nID;
        public string m_strName = "";
        public ushort m_nCount;
        public byte m_nIcon;
        public byte m_nLevel;
        public uint m_nRight;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutString(m_strName);
            DataOut.PutUShort(m_nCount);
            DataOut.PutByte(m_nIcon);
            DataOut.PutByte(m_nLevel);
            DataOut.PutUInt(m_nRight);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nCount = DataIn.GetUShort();
            m_nIcon = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nRight = DataIn.GetUInt();
            return true;
        }
    }
}
