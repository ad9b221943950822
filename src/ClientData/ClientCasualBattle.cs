using System.Collections.Generic;
using Common.Messenger;
using Dance.MusicTool;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The casual battle: the dance modes the player picks to match in, the team (kept from the
    /// join reply and each push the server sends about it), who left it at the last change, and
    /// the end reward. Each reply and push is told to the windows by the names below.
    /// </summary>
    public class ClientCasualBattle : CSingleton<ClientCasualBattle>, IClentDataProcesser
    {
        public const string str_CallEnterTeamRes = "CasualBattle_CallEnterTeamRes";
        public const string str_CallLevelTeamRes = "CasualBattle_CallLevelTeamRes";
        public const string str_CallDissRoomRes = "CasualBattle_CallDissRoomRes";
        public const string str_CallStartMatchRes = "CasualBattle_CallStartMatchRes";
        public const string str_UpdatePVPTeamInfo = "CasualBattle_UpdatePVPTeamInfo";
        public const string str_CallLeaveTeamInfo = "CasualBattle_CallLeaveTeamInfo";
        public const string str_CallMatchSucRes = "CasualBattle_CallMatchSucRes";
        public const string str_CallRewardRes = "CasualBattle_CallRewardRes";

        /// <summary>The team the player is in; null when in none.</summary>
        public PVPTeamInfo m_PvpTeamInfo;

        /// <summary>The last battle's reward; null until one comes.</summary>
        public GameMsg_S2C_PVP_EndGameReward EndGameReward { get; private set; }

        private readonly List<byte> m_Modes = new List<byte>();
        private readonly List<string> m_LeaveRoles = new List<string>();

        public void RegisterMessage()
        {
            CClientCore.Singleton.RegMsg_PVPTeam(OnSyncTeamInfo, OnNotifyMatchSuc, OnEndGameReward);
        }

        public void RemoveMessage()
        {
            CClientCore.Singleton.RegMsg_PVPTeam(null, null, null);
        }

        public void ClearData()
        {
            m_PvpTeamInfo = null;
            EndGameReward = null;
            m_Modes.Clear();
            m_LeaveRoles.Clear();
        }

        public void Update()
        {
        }

        /// <summary>Each visit to the mode window starts with no mode picked.</summary>
        public void InitMode()
        {
            m_Modes.Clear();
        }

        public bool ContainsMode(byte mode)
        {
            return m_Modes.Contains(mode);
        }

        /// <summary>Picks the mode, or unpicks it when it was picked.</summary>
        public void AddMode(byte mode)
        {
            if (!m_Modes.Remove(mode))
            {
                m_Modes.Add(mode);
            }
        }

        public List<byte> GetModes()
        {
            return m_Modes;
        }

        /// <summary>The team's member in that place, or null when the place is empty.</summary>
        public CasualBattlePlayerInfo GetRoleInfo(int index)
        {
            if (m_PvpTeamInfo == null || index < 0 || index >= m_PvpTeamInfo.listPlayer.Count)
            {
                return null;
            }
            return m_PvpTeamInfo.listPlayer[index];
        }

        /// <summary>The names of those who left the team at its last change.</summary>
        public List<string> GetLeaveRoles()
        {
            return m_LeaveRoles;
        }

        /// <summary>A robot's result on the note at that index; a miss past its list or for an unknown robot.</summary>
        public PVPRobotScoreInfo GetRobotScoreLevel(uint roleID, int index)
        {
            CasualBattlePlayerInfo robot = m_PvpTeamInfo == null ? null : m_PvpTeamInfo.listPlayer.Find(p => p.m_IsRobot && p.RoleID == roleID);
            if (robot == null || index < 0 || index >= robot.m_listRobotScore.Count)
            {
                PVPRobotScoreInfo miss = new PVPRobotScoreInfo();
                miss.m_NodeNumb = index + 1;
                miss.m_JudgeLevel = eNoteJudgeLevel.Miss;
                return miss;
            }
            return robot.m_listRobotScore[index];
        }

        /// <summary>Joins the team of the player who invited.</summary>
        public void SendMsgPVPEnterTeam(uint roleID)
        {
            CClientCore.Singleton.SendMsg_PVPEnterTeam(roleID, res =>
            {
                if (res.m_nMsgCode == 0)
                {
                    m_PvpTeamInfo = res.pvpTeamInfo;
                }
                Messenger<GameMsg_S2C_PVP_EnterTeamRes>.Broadcast(str_CallEnterTeamRes, res);
            });
        }

        public void SendMsgPVPLevelTeam()
        {
            CClientCore.Singleton.SendMsg_PVPLeaveTeam(res =>
            {
                if (res.m_nMsgCode == 0)
                {
                    m_PvpTeamInfo = null;
                }
                Messenger<GameMsg_S2C_PVP_LeaveTeamRes>.Broadcast(str_CallLevelTeamRes, res);
            });
        }

        public void SendMsgPVPDissRoom(bool force)
        {
            CClientCore.Singleton.SendMsg_PVPDissRoom(force, res =>
            {
                if (res.m_nMsgCode == 0)
                {
                    m_PvpTeamInfo = null;
                }
                Messenger<GameMsg_S2C_PVP_DissRoomRes>.Broadcast(str_CallDissRoomRes, res);
            });
        }

        public void SendMsgPVPStartMatch(List<byte> modes)
        {
            CClientCore.Singleton.SendMsg_PVPStartMatch(modes, res =>
            {
                Messenger<GameMsg_S2C_PVP_StartMatchRes>.Broadcast(str_CallStartMatchRes, res);
            });
        }

        /// <summary>Keeps the team as it now stands; those no longer in it are the ones who left.</summary>
        private void OnSyncTeamInfo(GameMsg_S2C_PVP_SyncTeamInfo msg)
        {
            m_LeaveRoles.Clear();
            if (m_PvpTeamInfo != null)
            {
                foreach (CasualBattlePlayerInfo old in m_PvpTeamInfo.listPlayer)
                {
                    if (!msg.pvpTeamInfo.listPlayer.Exists(p => p.RoleID == old.RoleID))
                    {
                        m_LeaveRoles.Add(old.basePlayerInfo.m_strName);
                    }
                }
            }
            m_PvpTeamInfo = msg.pvpTeamInfo;
            Messenger.Broadcast(str_UpdatePVPTeamInfo);
            if (m_LeaveRoles.Count > 0)
            {
                Messenger.Broadcast(str_CallLeaveTeamInfo);
            }
        }

        private void OnNotifyMatchSuc(GameMsg_S2C_PVP_NotifyMatchSuc msg)
        {
            Messenger.Broadcast(str_CallMatchSucRes);
        }

        private void OnEndGameReward(GameMsg_S2C_PVP_EndGameReward msg)
        {
            EndGameReward = msg;
            Messenger.Broadcast(str_CallRewardRes);
        }
    }
}
