namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the player's group with its members and its posts (titles); its fields
    /// travel in the order declared, each list after its ushort count.
    /// </summary>
    public class DanceGroupInfo
    {
        public DanceGroupBaseInfo BaseInfo = new DanceGroupBaseInfo();
        public List<DanceGroupMember> MemberList = new List<DanceGroupMember>();
        public List<DanceGroupTitle> TitleList = new List<DanceGroupTitle>();

        /// <summary>
        /// The member with this role id, null when they are not in the group.
        /// </summary>
        public DanceGroupMember GetMember(uint roleId)
        {
            return MemberList.Find(m => m.m_nRoleID == roleId);
        }

        public DanceGroupTitle GetTitle(uint titleId)
        {
            return TitleList.Find(t => t.m_nID == titleId);
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            BaseInfo.doEncode(DataOut);
            DataOut.PutUShort((ushort)MemberList.Count);
            foreach (DanceGroupMember member in MemberList)
            {
                member.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)TitleList.Count);
            foreach (DanceGroupTitle title in TitleList)
            {
                title.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            BaseInfo.doDecode(DataIn);
            MemberList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                MemberList.Add(member);
            }
            TitleList.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                DanceGroupTitle title = new DanceGroupTitle();
                title.doDecode(DataIn);
                TitleList.Add(title);
            }
            return true;
        }
    }
}
