namespace UnityGMClient
{
    /// <summary>
    /// One of the roles who send a room invitation.
    /// </summary>
    public class RoomInviterRoleInfo
    {
        public uint m_nRoleId;
        public string m_strName = "";
        public byte m_nSex;
    }
}
