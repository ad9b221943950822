namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class DanceGroupListInfo
    {
        public bool m_nIsCustomPhoto;
        public uint m_nDanceGroupID;
        public string m_strName = "";
        public string m_strAnnouncement = "";
        public string m_strLeaderName = "";
        public int m_nLeaderVIPLv;
        public bool m_bLeaderHideVIP;
        public uint m_nLevel;
        public uint m_nMemberCount;
        public uint m_nTreeLv;
        public uint m_nSpringLv;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_nIsCustomPhoto);
            DataOut.PutUInt(m_nDanceGroupID);
            DataOut.PutString(m_strName);
            DataOut.PutString(m_strAnnouncement);
            DataOut.PutString(m_strLeaderName);
            DataOut.PutInt(m_nLeaderVIPLv);
            DataOut.PutBool(m_bLeaderHideVIP);
            DataOut.PutUInt(m_nLevel);
            DataOut.PutUInt(m_nMemberCount);
            DataOut.PutUInt(m_nTreeLv);
            DataOut.PutUInt(m_nSpringLv);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nIsCustomPhoto = DataIn.GetBool();
            m_nDanceGroupID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strAnnouncement = DataIn.GetPerfixString();
            m_strLeaderName = DataIn.GetPerfixString();
            m_nLeaderVIPLv = DataIn.GetInt();
            m_bLeaderHideVIP = DataIn.GetBool();
            m_nLevel = DataIn.GetUInt();
            m_nMemberCount = DataIn.GetUInt();
            m_nTreeLv = DataIn.GetUInt();
            m_nSpringLv = DataIn.GetUInt();
            return true;
        }
    }
}
