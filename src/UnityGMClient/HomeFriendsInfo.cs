namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class HomeFriendsInfo
    {
        public uint m_nFriendRoleID;
        public string m_strFriendName = "";
        public byte m_nFriendSex;
        public uint m_nFriendLevel;
        public int m_nFriendVIPLevel;
        public uint m_nFriendHeadFrame;
        public uint m_nFriendHomeLevel;
        public bool m_bOnline;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFriendRoleID);
            DataOut.PutString(m_strFriendName);
            DataOut.PutByte(m_nFriendSex);
            DataOut.PutUInt(m_nFriendLevel);
            DataOut.PutInt(m_nFriendVIPLevel);
            DataOut.PutUInt(m_nFriendHeadFrame);
            DataOut.PutUInt(m_nFriendHomeLevel);
            DataOut.PutBool(m_bOnline);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nFriendRoleID = DataIn.GetUInt();
            m_strFriendName = DataIn.GetPerfixString();
            m_nFriendSex = DataIn.GetByte();
            m_nFriendLevel = DataIn.GetUInt();
            m_nFriendVIPLevel = DataIn.GetInt();
            m_nFriendHeadFrame = DataIn.GetUInt();
            m_nFriendHomeLevel = DataIn.GetUInt();
            m_bOnline = DataIn.GetBool();
            return true;
        }
    }
}
