namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2P_PVP_SyncRobot : GameMsgBase
    {
        public uint m_nTeamID;
        public uint m_nRoleID;
        public Dictionary<uint, PVPRobotScoreInfo> m_mapRobotScore = new Dictionary<uint, PVPRobotScoreInfo>();
        public ushort m_nRound;
        public bool m_bIsEnd;

        public GameMsg_C2P_PVP_SyncRobot() : base(GameMsgType.MSG_C2P_PVP_SyncRobot)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTeamID);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort((ushort)m_mapRobotScore.Count);
            foreach (KeyValuePair<uint, PVPRobotScoreInfo> pair in m_mapRobotScore)
            {
                DataOut.PutUInt(pair.Key);
                pair.Value.doEncode(DataOut);
            }
            DataOut.PutUShort(m_nRound);
            DataOut.PutBool(m_bIsEnd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTeamID = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_mapRobotScore.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                PVPRobotScoreInfo value = new PVPRobotScoreInfo();
                value.doDecode(DataIn);
                m_mapRobotScore[key] = value;
            }
            m_nRound = DataIn.GetUShort();
            m_bIsEnd = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2P_PVP_SyncRobot();
        }
    }
}
