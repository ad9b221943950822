namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a master's house: its id (0 when the player is in none), name, level and
    /// text, the leader (the master), the members by role id, the applications waiting on the
    /// leader by role id, and the master red points the server has set; its fields travel in the
    /// order declared.
    /// </summary>
    public class MasterInfo
    {
        public uint m_nID;
        public string m_strName = "";
        public ushort m_nLevel;
        public string m_strContent = "";
        public uint m_nMasterRoleID;
        public Dictionary<uint, MasterPlayer> m_mapPlayer = new Dictionary<uint, MasterPlayer>();
        public Dictionary<uint, MasterApply> m_mapApply = new Dictionary<uint, MasterApply>();
        public List<byte> m_listRedPoint = new List<byte>();

        private static uint SelfRoleID
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID; }
        }

        /// <summary>
        /// Whether the player is the house's master.
        /// </summary>
        public bool SelfIsLeader
        {
            get { return m_nID != 0 && m_nMasterRoleID == SelfRoleID; }
        }

        /// <summary>
        /// The player's own member entry, null when not a member.
        /// </summary>
        public MasterPlayer Player
        {
            get
            {
                MasterPlayer player;
                return m_mapPlayer.TryGetValue(SelfRoleID, out player) ? player : null;
            }
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutString(m_strName);
            DataOut.PutUShort(m_nLevel);
            DataOut.PutString(m_strContent);
            DataOut.PutUInt(m_nMasterRoleID);
            DataOut.PutUShort((ushort)m_mapPlayer.Count);
            foreach (KeyValuePair<uint, MasterPlayer> kv in m_mapPlayer)
            {
                DataOut.PutUInt(kv.Key);
                kv.Value.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_mapApply.Count);
            foreach (KeyValuePair<uint, MasterApply> kv in m_mapApply)
            {
                DataOut.PutUInt(kv.Key);
                kv.Value.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listRedPoint.Count);
            foreach (byte type in m_listRedPoint)
            {
                DataOut.PutByte(type);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nLevel = DataIn.GetUShort();
            m_strContent = DataIn.GetPerfixString();
            m_nMasterRoleID = DataIn.GetUInt();
            m_mapPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint roleID = DataIn.GetUInt();
                MasterPlayer player = new MasterPlayer();
                player.doDecode(DataIn);
                m_mapPlayer[roleID] = player;
            }
            m_mapApply.Clear();
            cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint roleID = DataIn.GetUInt();
                MasterApply apply = new MasterApply();
                apply.doDecode(DataIn);
                m_mapApply[roleID] = apply;
            }
            m_listRedPoint.Clear();
            cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listRedPoint.Add(DataIn.GetByte());
            }
            return true;
        }
    }
}
