namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A couple: both partners (the male one first), their love declarations, whether each hides the
    /// couple, intimacy and dates.
    /// </summary>
    public class CCoupleInfo
    {
        public uint m_nDBIndexID;
        public uint m_nMaleRoleID;
        public string m_strMaleName = "";
        public string m_strMaleDeclaration = "";
        public uint m_nFemaleRoleID;
        public string m_strFemaleName = "";
        public string m_strFemaleDeclaration = "";
        public byte m_nCoupleSex;
        public uint m_nIntimacy;
        public uint m_nCoupleDate;
        public uint m_nMarriageDate;
        public bool m_bMaleHide;
        public bool m_bFemaleHide;
        public uint m_nMaleHideCD;
        public uint m_nFemaleHideCD;

        public bool IsMale(uint roleID)
        {
            return roleID == m_nMaleRoleID;
        }

        public bool TryGetCoupleId(uint roleID, out uint coupleID)
        {
            coupleID = roleID == m_nMaleRoleID ? m_nFemaleRoleID : roleID == m_nFemaleRoleID ? m_nMaleRoleID : 0;
            return coupleID != 0;
        }

        public bool TryGetName(uint roleID, out string name)
        {
            name = roleID == m_nMaleRoleID ? m_strMaleName : roleID == m_nFemaleRoleID ? m_strFemaleName : null;
            return name != null;
        }

        public bool TryGetDeclaration(uint roleID, out string declaration)
        {
            declaration = roleID == m_nMaleRoleID ? m_strMaleDeclaration : roleID == m_nFemaleRoleID ? m_strFemaleDeclaration : null;
            return declaration != null;
        }

        /// <summary>
        /// Whether this partner hides the couple from others.
        /// </summary>
        public bool GetCoupleHide(uint roleID)
        {
            return roleID == m_nMaleRoleID ? m_bMaleHide : m_bFemaleHide;
        }

        /// <summary>
        /// How long this partner must wait before changing the hiding again.
        /// </summary>
        public uint GetCoupleHideCD(uint roleID)
        {
            return roleID == m_nMaleRoleID ? m_nMaleHideCD : m_nFemaleHideCD;
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDBIndexID);
            DataOut.PutUInt(m_nMaleRoleID);
            DataOut.PutString(m_strMaleName);
            DataOut.PutString(m_strMaleDeclaration);
            DataOut.PutUInt(m_nFemaleRoleID);
            DataOut.PutString(m_strFemaleName);
            DataOut.PutString(m_strFemaleDeclaration);
            DataOut.PutByte(m_nCoupleSex);
            DataOut.PutUInt(m_nIntimacy);
            DataOut.PutUInt(m_nCoupleDate);
            DataOut.PutUInt(m_nMarriageDate);
            DataOut.PutBool(m_bMaleHide);
            DataOut.PutBool(m_bFemaleHide);
            DataOut.PutUInt(m_nMaleHideCD);
            DataOut.PutUInt(m_nFemaleHideCD);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nDBIndexID = DataIn.GetUInt();
            m_nMaleRoleID = DataIn.GetUInt();
            m_strMaleName = DataIn.GetPerfixString();
            m_strMaleDeclaration = DataIn.GetPerfixString();
            m_nFemaleRoleID = DataIn.GetUInt();
            m_strFemaleName = DataIn.GetPerfixString();
            m_strFemaleDeclaration = DataIn.GetPerfixString();
            m_nCoupleSex = DataIn.GetByte();
            m_nIntimacy = DataIn.GetUInt();
            m_nCoupleDate = DataIn.GetUInt();
            m_nMarriageDate = DataIn.GetUInt();
            m_bMaleHide = DataIn.GetBool();
            m_bFemaleHide = DataIn.GetBool();
            m_nMaleHideCD = DataIn.GetUInt();
            m_nFemaleHideCD = DataIn.GetUInt();
            return true;
        }
    }
}
