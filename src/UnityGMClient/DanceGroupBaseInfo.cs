namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the player's group itself (its name, announcement, leader and base level,
    /// its god, its money tree and its hot spring); its fields travel in the order declared.
    /// </summary>
    public class DanceGroupBaseInfo
    {
        public uint m_nID;
        public string m_strName = "";
        public string m_strAnno = "";
        public bool m_nIsCustomPhoto;
        public uint m_nLeaderRoleID;
        public uint m_nLevel;
        public uint m_nGodId;
        public uint m_nGodExp;
        public ushort m_nGodLv;
        public uint m_nTreeLv;
        public uint m_nTreeCultureVal;
        public uint m_nSpringLv;
        public uint m_nSpringCleanVal;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutString(m_strName);
            DataOut.PutString(m_strAnno);
            DataOut.PutBool(m_nIsCustomPhoto);
            DataOut.PutUInt(m_nLeaderRoleID);
            DataOut.PutUInt(m_nLevel);
            DataOut.PutUInt(m_nGodId);
            DataOut.PutUInt(m_nGodExp);
            DataOut.PutUShort(m_nGodLv);
            DataOut.PutUInt(m_nTreeLv);
            DataOut.PutUInt(m_nTreeCultureVal);
            DataOut.PutUInt(m_nSpringLv);
            DataOut.PutUInt(m_nSpringCleanVal);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strAnno = DataIn.GetPerfixString();
            m_nIsCustomPhoto = DataIn.GetBool();
            m_nLeaderRoleID = DataIn.GetUInt();
            m_nLevel = DataIn.GetUInt();
            m_nGodId = DataIn.GetUInt();
            m_nGodExp = DataIn.GetUInt();
            m_nGodLv = DataIn.GetUShort();
            m_nTreeLv = DataIn.GetUInt();
            m_nTreeCultureVal = DataIn.GetUInt();
            m_nSpringLv = DataIn.GetUInt();
            m_nSpringCleanVal = DataIn.GetUInt();
            return true;
        }
    }
}
