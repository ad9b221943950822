namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a member of the group and the post (title) they hold; its fields travel in
    /// the order declared.
    /// </summary>
    public class DanceGroupMember
    {
        public uint m_nRoleID;
        public string m_strName = "";
        public byte m_nSex;
        public ushort m_nVipLev;
        public bool m_bHideVIP;
        public uint m_nTitleID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutUShort(m_nVipLev);
            DataOut.PutBool(m_bHideVIP);
            DataOut.PutUInt(m_nTitleID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nVipLev = DataIn.GetUShort();
            m_bHideVIP = DataIn.GetBool();
            m_nTitleID = DataIn.GetUInt();
            return true;
        }
    }
}
