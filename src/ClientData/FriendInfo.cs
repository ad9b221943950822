namespace ClientData
{
    /// <summary>
    /// A friend (or a player on the black list) as the friend lists show it.
    /// </summary>
    public class FriendInfo
    {
        public uint RoleID;
        public string Name = "";
        public string Comment = "";
        public Sex_Type Sex;
        public ushort Level;
        public ushort VipLevel;
        public bool IsHideVIP;
        public bool IsOnline;
        /// <summary>Seconds since the friend went offline.</summary>
        public uint LeftTime;
        public string CityName = "";
        public byte Constellation;
        public string DGName = "";
        public ushort frameID;

        public FriendInfo()
        {
        }

        /// <summary>An online player that a server list names (the dance ball's invite list).</summary>
        public FriendInfo(UnityGMClient.BasePlayerInfo player)
        {
            RoleID = player.m_nRoleID;
            Name = player.m_strName;
            Sex = (Sex_Type)player.m_nSex;
            Level = player.m_nLev;
            VipLevel = player.m_nVipLev;
            IsHideVIP = player.m_bHideVIP;
            IsOnline = true;
            CityName = player.m_strCity;
            Constellation = player.m_nConstellation;
            DGName = player.m_strDanceGroupName;
            frameID = (ushort)player.m_nHeadFrame;
        }
    }
}
