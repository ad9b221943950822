namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: an invitation into a room: the room (type, id, password), its host, a value
    /// the room type gives (such as a line), and the players who invite (a couple's wedding has
    /// two); its fields travel in the order declared.
    /// </summary>
    public class RoomInviterInfo
    {
        public byte m_nRoomType;
        public uint m_nRoomId;
        public string m_sRoomPwd = "";
        public uint m_nHostRoleID;
        public uint m_nExtend;
        public List<RoomInviterRoleInfo> m_listInfo = new List<RoomInviterRoleInfo>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutUInt(m_nRoomId);
            DataOut.PutString(m_sRoomPwd);
            DataOut.PutUInt(m_nHostRoleID);
            DataOut.PutUInt(m_nExtend);
            DataOut.PutUShort((ushort)m_listInfo.Count);
            foreach (RoomInviterRoleInfo item in m_listInfo)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            m_nRoomId = DataIn.GetUInt();
            m_sRoomPwd = DataIn.GetPerfixString();
            m_nHostRoleID = DataIn.GetUInt();
            m_nExtend = DataIn.GetUInt();
            m_listInfo.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RoomInviterRoleInfo item = new RoomInviterRoleInfo();
                item.doDecode(DataIn);
                m_listInfo.Add(item);
            }
            return true;
        }
    }
}
