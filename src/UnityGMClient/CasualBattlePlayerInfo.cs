namespace UnityGMClient
{
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one member of a casual battle team, a player or a robot (whose judgement of
    /// each note the server decides beforehand); its fields travel in the order declared.
    /// </summary>
    public class CasualBattlePlayerInfo
    {
        public BasePlayerInfo basePlayerInfo = new BasePlayerInfo();
        public uint m_nServerID;
        public bool m_IsRobot;
        /// <summary>A robot's result for each note, in the notes' order.</summary>
        public List<PVPRobotScoreInfo> m_listRobotScore = new List<PVPRobotScoreInfo>();
        public uint m_ModelID;
        /// <summary>The item ids of what the member wears.</summary>
        public List<uint> m_ListEquip = new List<uint>();

        public uint RoleID { get { return basePlayerInfo.m_nRoleID; } }
        public uint SereverID { get { return m_nServerID; } }
        public int VipLevel { get { return basePlayerInfo.m_nVipLev; } }
        public Sex_Type RoleSex { get { return (Sex_Type)basePlayerInfo.m_nSex; } }

        /// <summary>What the member wears, as items a model can put on.</summary>
        public List<ClientItemData> GetEquipItems()
        {
            List<ClientItemData> items = new List<ClientItemData>();
            for (int i = 0; i < m_ListEquip.Count; i++)
            {
                ClientItemData item = ClientItemData.CreateItem(m_ListEquip[i]);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            basePlayerInfo.doEncode(DataOut);
            DataOut.PutUInt(m_nServerID);
            DataOut.PutBool(m_IsRobot);
            DataOut.PutUShort((ushort)m_listRobotScore.Count);
            foreach (PVPRobotScoreInfo item in m_listRobotScore)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_ModelID);
            DataOut.PutUShort((ushort)m_ListEquip.Count);
            foreach (uint equip in m_ListEquip)
            {
                DataOut.PutUInt(equip);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            basePlayerInfo = new BasePlayerInfo();
            basePlayerInfo.doDecode(DataIn);
            m_nServerID = DataIn.GetUInt();
            m_IsRobot = DataIn.GetBool();
            m_listRobotScore.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PVPRobotScoreInfo item = new PVPRobotScoreInfo();
                item.doDecode(DataIn);
                m_listRobotScore.Add(item);
            }
            m_ModelID = DataIn.GetUInt();
            m_ListEquip.Clear();
            ushort equipCnt = DataIn.GetUShort();
            for (int i = 0; i < equipCnt; ++i)
            {
                m_ListEquip.Add(DataIn.GetUInt());
            }
            return true;
        }
    }
}
