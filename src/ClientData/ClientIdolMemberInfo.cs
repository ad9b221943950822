namespace ClientData
{
    /// <summary>
    /// A member of an idol group.
    /// </summary>
    public class ClientIdolMemberInfo
    {
        public uint roleId;
        public string name = "";
        public byte sex;
        public ushort idolLevel;
    }
}
