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

        public uint RoleID { get { return basePlayerInfo.m_nRoleID; } }
        public uint SereverID { get { return m_nServerID; } }
        public int VipLevel { get { return basePlayerInfo.m_nVipLev; } }
        public Sex_Type RoleSex { get { return (Sex_Type)basePlayerInfo.m_nSex; } }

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
            return true;
        }
    }
}
