namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// An idol group as a list shows it: its name and logo, its members and seats, and whether the role asked to join it; its fields travel in the order declared.
    /// </summary>
    public class IdolGroupListInfo
    {
        public uint groupId;
        public string groupName = "";
        public bool isCustomLogo;
        public byte maxMemberCount;
        public bool isApply;
        public List<IdolMemberInfo> memberList = new List<IdolMemberInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(groupId);
            DataOut.PutString(groupName);
            DataOut.PutBool(isCustomLogo);
            DataOut.PutByte(maxMemberCount);
            DataOut.PutBool(isApply);
            DataOut.PutUShort((ushort)memberList.Count);
            for (int i = 0; i < memberList.Count; ++i)
            {
                memberList[i].doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            groupId = DataIn.GetUInt();
            groupName = DataIn.GetPerfixString();
            isCustomLogo = DataIn.GetBool();
            maxMemberCount = DataIn.GetByte();
            isApply = DataIn.GetBool();
            memberList.Clear();
            ushort memberlistCount = DataIn.GetUShort();
            for (int i = 0; i < memberlistCount; ++i)
            {
                IdolMemberInfo elem = new IdolMemberInfo();
                elem.doDecode(DataIn);
                memberList.Add(elem);
            }
            return true;
        }
    }
}
