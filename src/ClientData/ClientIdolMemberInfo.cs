namespace ClientData
{
    /// <summary>
    /// A member of an idol group.
    /// </summary>
    public class ClientIdolMemberInfo
    {
        public ushort idolLevel;
    }
}
