namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class BasePlayerInfo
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
        public string m_strDanceGroupName = "";
        public string m_strBirthDay = "";
        /// <summary>The colour effect of the player's name; 0 for the plain name.</summary>
        public uint m_nNameColor;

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
            DataOut.PutString(m_strDanceGroupName);
            DataOut.PutString(m_strBirthDay);
            DataOut.PutUInt(m_nNameColor);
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
            m_strDanceGroupName = DataIn.GetPerfixString();
            m_strBirthDay = DataIn.GetPerfixString();
            m_nNameColor = DataIn.GetUInt();
            return true;
        }
    }
}
