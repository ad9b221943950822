namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CSinglesInfo
    {
        public uint m_nRoleID;
        public string m_strName = "";
        public byte m_nSex;
        public ushort m_nLev;
        public byte m_nVipLev;
        public bool m_bHideVIP;
        public byte m_nConstellation;
        public string m_strCity = "";
        public uint m_nHeadFrame;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutUShort(m_nLev);
            DataOut.PutByte(m_nVipLev);
            DataOut.PutBool(m_bHideVIP);
            DataOut.PutByte(m_nConstellation);
            DataOut.PutString(m_strCity);
            DataOut.PutUInt(m_nHeadFrame);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLev = DataIn.GetUShort();
            m_nVipLev = DataIn.GetByte();
            m_bHideVIP = DataIn.GetBool();
            m_nConstellation = DataIn.GetByte();
            m_strCity = DataIn.GetPerfixString();
            m_nHeadFrame = DataIn.GetUInt();
            return true;
        }
    }
}
