namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class RoomBriefInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = "";
        public byte m_nType;
        public uint m_nScene;
        public int m_nExtend;
        public bool m_bHasPassword;
        public bool m_bStart;
        public uint m_nCurCount;
        public uint m_nCapacity;
        public uint m_nHostRoleId;
        public bool m_nIsHoomRoom;
        public bool m_bHasOldPlayer;
        public bool IsCoupleDance;
        public bool m_bHasVIP;
        public List<string> m_listPlayerName = new List<string>();
        public List<int> m_listPlayerSex = new List<int>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strRoomName);
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nScene);
            DataOut.PutInt(m_nExtend);
            DataOut.PutBool(m_bHasPassword);
            DataOut.PutBool(m_bStart);
            DataOut.PutUInt(m_nCurCount);
            DataOut.PutUInt(m_nCapacity);
            DataOut.PutUInt(m_nHostRoleId);
            DataOut.PutBool(m_nIsHoomRoom);
            DataOut.PutBool(m_bHasOldPlayer);
            DataOut.PutBool(IsCoupleDance);
            DataOut.PutBool(m_bHasVIP);
            DataOut.PutUShort((ushort)m_listPlayerName.Count);
            foreach (string item in m_listPlayerName)
            {
                DataOut.PutString(item);
            }
            DataOut.PutUShort((ushort)m_listPlayerSex.Count);
            foreach (int item in m_listPlayerSex)
            {
                DataOut.PutByte((byte)item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_nType = DataIn.GetByte();
            m_nScene = DataIn.GetUInt();
            m_nExtend = DataIn.GetInt();
            m_bHasPassword = DataIn.GetBool();
            m_bStart = DataIn.GetBool();
            m_nCurCount = DataIn.GetUInt();
            m_nCapacity = DataIn.GetUInt();
            m_nHostRoleId = DataIn.GetUInt();
            m_nIsHoomRoom = DataIn.GetBool();
            m_bHasOldPlayer = DataIn.GetBool();
            IsCoupleDance = DataIn.GetBool();
            m_bHasVIP = DataIn.GetBool();
            m_listPlayerName.Clear();
            ushort cnt15 = DataIn.GetUShort();
            for (int i15 = 0; i15 < cnt15; ++i15)
            {
                string item15 = DataIn.GetPerfixString();
                m_listPlayerName.Add(item15);
            }
            m_listPlayerSex.Clear();
            ushort cnt17 = DataIn.GetUShort();
            for (int i17 = 0; i17 < cnt17; ++i17)
            {
                byte item17 = DataIn.GetByte();
                m_listPlayerSex.Add(item17);
            }
            return true;
        }
    }
}
