namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a player in a room, who it is, how it looks (the items it wears) and its
    /// place; its fields travel in the order declared.
    /// </summary>
    public class RoomPlayerInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName = "";
        public byte m_nSex;
        public byte m_nModelID;
        public ushort m_nVIPLevel;
        public ushort m_nHeadFrame;
        public byte m_nRolePos;
        public bool m_bIsHost;
        public List<uint> m_listEquip = new List<uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRoleName);
            DataOut.PutByte(m_nSex);
            DataOut.PutByte(m_nModelID);
            DataOut.PutUShort(m_nVIPLevel);
            DataOut.PutUShort(m_nHeadFrame);
            DataOut.PutByte(m_nRolePos);
            DataOut.PutBool(m_bIsHost);
            DataOut.PutUShort((ushort)m_listEquip.Count);
            foreach (uint item in m_listEquip)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nModelID = DataIn.GetByte();
            m_nVIPLevel = DataIn.GetUShort();
            m_nHeadFrame = DataIn.GetUShort();
            m_nRolePos = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            m_listEquip.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_listEquip.Add(DataIn.GetUInt());
            }
            return true;
        }
    }
}
