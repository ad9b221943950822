namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a family member as the server describes them, with the remark the player
    /// gave them, the kinship reached and whether they are the player's couple; its fields travel
    /// in the order declared.
    /// </summary>
    public class FamilyMemberInfo
    {
        public uint m_nRoleID;
        public string m_strName = "";
        public byte m_nSex;
        public byte m_nVipLev;
        public bool m_bHideVIP;
        public uint m_nHeadFrame;
        public string m_strRemark = "";
        public uint m_nKinshipValue;
        public bool m_bIsCouple;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutByte(m_nVipLev);
            DataOut.PutBool(m_bHideVIP);
            DataOut.PutUInt(m_nHeadFrame);
            DataOut.PutString(m_strRemark);
            DataOut.PutUInt(m_nKinshipValue);
            DataOut.PutBool(m_bIsCouple);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nVipLev = DataIn.GetByte();
            m_bHideVIP = DataIn.GetBool();
            m_nHeadFrame = DataIn.GetUInt();
            m_strRemark = DataIn.GetPerfixString();
            m_nKinshipValue = DataIn.GetUInt();
            m_bIsCouple = DataIn.GetBool();
            return true;
        }
    }
}
