using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// A private talk: the other player, the lines said both ways, and how many of them the
    /// player has seen.
    /// </summary>
    public class PrivChatInfo
    {
        public uint m_RoleID;
        public string m_Name = "";
        public ushort m_VipLevel;
        public bool m_bHideVIP;
        public Sex_Type m_Sex;
        public List<ChatInfo> m_ListChat = new List<ChatInfo>();
        public int readCount;
    }
}
