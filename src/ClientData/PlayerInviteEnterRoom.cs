namespace ClientData
{
    /// <summary>
    /// A player the invite lists offer: who it is, how it shows and where it is now.
    /// </summary>
    public class PlayerInviteEnterRoom
    {
        public uint roleId;
        public string name = "";
        public Sex_Type sexType;
        public ushort level;
        public ushort vipLv;
        public bool isHideVIP;
        public ushort frameID;
        public byte constellation;
        public string posName = "";
    }
}
