namespace UnityGMClient
{
    using System.Collections.Generic;

    /// <summary>
    /// An invitation into a room: the room (type, id, password, host, an extra value such as the
    /// line) and the roles who invite.
    /// </summary>
    public class RoomInviterInfo
    {
        public byte m_nRoomType;
        public uint m_nRoomId;
        public string m_sRoomPwd = "";
        public uint m_nHostRoleID;
        public uint m_nExtend;
        public List<RoomInviterRoleInfo> m_listInfo = new List<RoomInviterRoleInfo>();
    }
}
