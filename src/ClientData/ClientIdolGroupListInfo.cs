using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// An idol group: its name, its members and seats, and whether the role asked to join it.
    /// </summary>
    public class ClientIdolGroupListInfo
    {
        public uint groupId;
        public string groupName = "";
        public bool isCustomLogo;
        public int maxMemberCount;
        public bool isApply;

        private List<ClientIdolMemberInfo> m_MemberList = new List<ClientIdolMemberInfo>();

        public List<ClientIdolMemberInfo> memberList
        {
            get { return m_MemberList; }
        }

        public int currentMemberCount
        {
            get { return m_MemberList.Count; }
        }

        public List<ClientIdolMemberInfo> GetMemberList()
        {
            return m_MemberList;
        }

        /// <summary>Takes the group as the server's list gives it.</summary>
        public void Init(IdolGroupListInfo info)
        {
            groupId = info.groupId;
            groupName = info.groupName;
            isCustomLogo = info.isCustomLogo;
            maxMemberCount = info.maxMemberCount;
            isApply = info.isApply;
            m_MemberList = new List<ClientIdolMemberInfo>();
            foreach (IdolMemberInfo member in info.memberList)
            {
                ClientIdolMemberInfo memberInfo = new ClientIdolMemberInfo();
                memberInfo.roleId = member.roleId;
                memberInfo.name = member.name;
                memberInfo.sex = member.sex;
                memberInfo.idolLevel = member.idolLevel;
                m_MemberList.Add(memberInfo);
            }
        }
    }
}
