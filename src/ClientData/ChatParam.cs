namespace ClientData
{
    /// <summary>
    /// A player to talk to in private (or to report): who they are, and, for a private talk,
    /// whether the talk becomes the latest of the list.
    /// </summary>
    public class ChatParam
    {
        public uint m_RoleID;
        public string m_Name = "";
        public ushort m_VipLevel;
        public bool m_bHideVIP;
        public Sex_Type m_Sex;
        public bool m_bToLast = true;
        public ReportType m_ReportType = ReportType.none;
        /// <summary>The report window's title, with {0} for the name; empty for its own.</summary>
        public string extraTitle = "";

        public ChatParam(uint roleID, string name, ushort vipLevel, bool hideVIP, Sex_Type sex)
        {
            m_RoleID = roleID;
            m_Name = name;
            m_VipLevel = vipLevel;
            m_bHideVIP = hideVIP;
            m_Sex = sex;
        }

        public ChatParam(uint roleID, string name, ushort vipLevel, bool hideVIP, Sex_Type sex, bool toLast)
            : this(roleID, name, vipLevel, hideVIP, sex)
        {
            m_bToLast = toLast;
        }

        public ChatParam(uint roleID, string name, ReportType reportType)
        {
            m_RoleID = roleID;
            m_Name = name;
            m_ReportType = reportType;
        }
    }
}
