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
    }
}
