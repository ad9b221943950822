using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// An idol group: its name and its members.
    /// </summary>
    public class ClientIdolGroupListInfo
    {
        public uint groupId;
        public string groupName = "";

        private List<ClientIdolMemberInfo> m_MemberList = new List<ClientIdolMemberInfo>();

        public List<ClientIdolMemberInfo> GetMemberList()
        {
            return m_MemberList;
        }
    }
}
