namespace HotFix.Network.Core.Network
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using Common;
    using global::Network.Core.Network;
    using UnityGMClient;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The link to the PVP (match) server and the handle on it (AppInterface.PVPClientHandle).
    /// Its link queues the connect notices here, and its map decodes the PVP server's messages
    /// into the game client's queue, where CClientCore hands each to the callback set here.
    /// </summary>
    public class CPVPGameClient : CSingleton<CPVPGameClient>, IPVPClientHandle
    {
        public TCPConnect net = new PvpTcpConnect();
        public MsgMap msgMap = new MsgMap();
        public ConcurrentQueue<XLuaGameMsgBase> msgQueue = new ConcurrentQueue<XLuaGameMsgBase>();

        private CClientCore.MsgCallbackConnect m_ConnectCallback;
        private CClientCore.MsgCallbackDisconnect m_DisconnectCallback;
        private List<GameMsgType> m_PVPRegs = new List<GameMsgType>();
        private List<GameMsgType> m_SpriteRegs = new List<GameMsgType>();

        public void Connect(string server, int port, CClientCore.MsgCallbackConnect connectAction, CClientCore.MsgCallbackDisconnect disconnectAction)
        {
            m_ConnectCallback = connectAction;
            m_DisconnectCallback = disconnectAction;
            net.Connect(server, port);
        }

        public void DisConnect()
        {
            net.Disconnect();
        }

        /// <summary>
        /// Registers how the PVP server's replies and notices are built.
        /// </summary>
        public void InitServerConnect()
        {
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_SyncRobot, GameMsg_P2C_PVP_SyncRobot.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_SyncRoundMark, GameMsg_P2C_SyncRoundMark.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_StartGame, GameMsg_P2C_PVP_StartGame.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_StartToDancing, GameMsg_P2C_PVP_StartToDancing.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_StartGame, GameMsg_P2C_PVP_Sprite_StartGame.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_C2P_PVP_SpriteReborn, GameMsg_C2P_PVP_SpriteReborn.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_RebornRes, MSG_P2C_PVP_Sprite_RebornRes.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_RoleShowTimeStartRes, GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncWarRankNpc, GameMsg_P2C_PVP_Sprite_SyncWarRankNpc.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncWarRank, GameMsg_P2C_PVP_Sprite_SyncWarRank.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncTeamRole, GameMsg_P2C_PVP_Sprite_SyncTeamRole.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncDelBuff, GameMsg_P2C_PVP_Sprite_SyncDelBuff.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncAddBuff, GameMsg_P2C_PVP_Sprite_SyncAddBuff.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossShowTimeStart, GameMsg_P2C_PVP_Sprite_SyncBossShowTimeStart.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleShowTimeEnd, GameMsg_P2C_PVP_Sprite_SyncRoleShowTimeEnd.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncSetGameSpeed, GameMsg_P2C_PVP_Sprite_SyncSetGameSpeed.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncAutoGame, GameMsg_P2C_PVP_Sprite_SyncAutoGame.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncGameEnd, GameMsg_P2C_PVP_Sprite_SyncGameEnd.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_StartToBattle, GameMsg_P2C_PVP_Sprite_StartToBattle.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_GameFinish, GameMsg_P2C_PVP_Sprite_GameFinish.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncExitGame, GameMsg_P2C_PVP_Sprite_SyncExitGame.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncAutoGameShowtimeStart, GameMsg_P2C_PVP_Sprite_SyncAutoGameShowtimeStart.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossShowTimeEnd, GameMsg_P2C_PVP_Sprite_SyncBossShowTimeEnd.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleReplyBlood, GameMsg_P2C_PVP_Sprite_SyncRoleReplyBlood.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncAssistSkill, GameMsg_P2C_PVP_Sprite_SyncAssistSkill.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossReplayBlood, GameMsg_P2C_PVP_Sprite_SyncBossReplayBlood.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossMpChange, GameMsg_P2C_PVP_Sprite_SyncBossMpChange.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleDoSkillAtk, GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SyncStartAtk, GameMsg_P2C_PVP_Sprite_SyncStartAtk.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_GameLoginRes, GameMsg_P2C_PVP_GameLoginRes.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_GameLoginRes, GameMsg_P2C_PVP_Sprite_GameLoginRes.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_SetGameSpeedRes, GameMsg_P2C_PVP_Sprite_SetGameSpeedRes.CreateMsg);
            msgMap.AddMsgConstructer(GameMsgType.MSG_P2C_PVP_Sprite_AutoGameRes, GameMsg_P2C_PVP_Sprite_AutoGameRes.CreateMsg);
        }

        public void Start()
        {
            InitServerConnect();
        }

        public void Update()
        {
            XLuaGameMsgBase msg;
            while (msgQueue.TryDequeue(out msg))
            {
                if (msg is GameMsg_Connect && m_ConnectCallback != null)
                {
                    m_ConnectCallback((GameMsg_Connect)msg);
                }
                else if (msg is GameMsg_Disconnect && m_DisconnectCallback != null)
                {
                    m_DisconnectCallback((GameMsg_Disconnect)msg);
                }
            }
        }

        public void OnGUI()
        {
        }

        public void LateUpdate()
        {
        }

        private void Reg<T>(GameMsgType msgType, MsgMap.MsgConstruct constructer, Action<T> onReturn, List<GameMsgType> regs) where T : GameMsgBase
        {
            msgMap.AddMsgConstructer(msgType, constructer);
            CClientCore.Singleton.SetMsgHandler(msgType, onReturn);
            regs.Add(msgType);
        }

        private void RemoveRegs(List<GameMsgType> regs)
        {
            foreach (GameMsgType msgType in regs)
            {
                CClientCore.Singleton.SetMsgHandler<GameMsgBase>(msgType, null);
            }
            regs.Clear();
        }

        public void RemovePVPReg()
        {
            RemoveRegs(m_PVPRegs);
        }

        public void RemoveSpriteHandle()
        {
            RemoveRegs(m_SpriteRegs);
        }

        public void SendMsgLoginHeartBeatResponse(GameMsg_MSG_C2P_PVP_Ping msg)
        {
            net.SendMsg(msg);
        }

        public void SendPVPRoundMark(GameMsg_C2P_SyncRoundMark msg)
        {
            net.SendMsg(msg);
        }

        public void RegPVPSyncRobotScore(Action<GameMsg_P2C_PVP_SyncRobot> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_SyncRobot, GameMsg_P2C_PVP_SyncRobot.CreateMsg, onReturn, m_PVPRegs);
        }

        public void RegPVPRoundMarkRes(Action<GameMsg_P2C_SyncRoundMark> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_SyncRoundMark, GameMsg_P2C_SyncRoundMark.CreateMsg, onReturn, m_PVPRegs);
        }

        public void RegPVPStartGame(Action<GameMsg_P2C_PVP_StartGame> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_StartGame, GameMsg_P2C_PVP_StartGame.CreateMsg, onReturn, m_PVPRegs);
        }

        public void RegPVPStartToDance(Action<GameMsg_P2C_PVP_StartToDancing> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_StartToDancing, GameMsg_P2C_PVP_StartToDancing.CreateMsg, onReturn, m_PVPRegs);
        }

        public void RegPVPSpriteStartGame(Action<GameMsg_P2C_PVP_Sprite_StartGame> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_StartGame, GameMsg_P2C_PVP_Sprite_StartGame.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteReborn(Action<GameMsg_C2P_PVP_SpriteReborn> onReturn)
        {
            Reg(GameMsgType.MSG_C2P_PVP_SpriteReborn, GameMsg_C2P_PVP_SpriteReborn.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteRebornRes(Action<MSG_P2C_PVP_Sprite_RebornRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_RebornRes, MSG_P2C_PVP_Sprite_RebornRes.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteShowTimeStart(Action<GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_RoleShowTimeStartRes, GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncWarRankNpc(Action<GameMsg_P2C_PVP_Sprite_SyncWarRankNpc> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncWarRankNpc, GameMsg_P2C_PVP_Sprite_SyncWarRankNpc.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncWarRank(Action<GameMsg_P2C_PVP_Sprite_SyncWarRank> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncWarRank, GameMsg_P2C_PVP_Sprite_SyncWarRank.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncSyncTeamRole(Action<GameMsg_P2C_PVP_Sprite_SyncTeamRole> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncTeamRole, GameMsg_P2C_PVP_Sprite_SyncTeamRole.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncDelBuff(Action<GameMsg_P2C_PVP_Sprite_SyncDelBuff> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncDelBuff, GameMsg_P2C_PVP_Sprite_SyncDelBuff.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncAddBuff(Action<GameMsg_P2C_PVP_Sprite_SyncAddBuff> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncAddBuff, GameMsg_P2C_PVP_Sprite_SyncAddBuff.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncShowTimeStart(Action<GameMsg_P2C_PVP_Sprite_SyncBossShowTimeStart> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossShowTimeStart, GameMsg_P2C_PVP_Sprite_SyncBossShowTimeStart.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteRoleShowTimeEnd(Action<GameMsg_P2C_PVP_Sprite_SyncRoleShowTimeEnd> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleShowTimeEnd, GameMsg_P2C_PVP_Sprite_SyncRoleShowTimeEnd.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteSyncGameSpeed(Action<GameMsg_P2C_PVP_Sprite_SyncSetGameSpeed> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncSetGameSpeed, GameMsg_P2C_PVP_Sprite_SyncSetGameSpeed.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpriteAutoGame(Action<GameMsg_P2C_PVP_Sprite_SyncAutoGame> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncAutoGame, GameMsg_P2C_PVP_Sprite_SyncAutoGame.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void PVPSpritGameEnd(Action<GameMsg_P2C_PVP_Sprite_SyncGameEnd> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncGameEnd, GameMsg_P2C_PVP_Sprite_SyncGameEnd.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteStartToBattle(Action<GameMsg_P2C_PVP_Sprite_StartToBattle> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_StartToBattle, GameMsg_P2C_PVP_Sprite_StartToBattle.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteGameFinish(Action<GameMsg_P2C_PVP_Sprite_GameFinish> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_GameFinish, GameMsg_P2C_PVP_Sprite_GameFinish.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncExitGame(Action<GameMsg_P2C_PVP_Sprite_SyncExitGame> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncExitGame, GameMsg_P2C_PVP_Sprite_SyncExitGame.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncAutoGameShowtimeStart(Action<GameMsg_P2C_PVP_Sprite_SyncAutoGameShowtimeStart> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncAutoGameShowtimeStart, GameMsg_P2C_PVP_Sprite_SyncAutoGameShowtimeStart.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncBossShowTimeEnd(Action<GameMsg_P2C_PVP_Sprite_SyncBossShowTimeEnd> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossShowTimeEnd, GameMsg_P2C_PVP_Sprite_SyncBossShowTimeEnd.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncRoleReplyBlood(Action<GameMsg_P2C_PVP_Sprite_SyncRoleReplyBlood> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleReplyBlood, GameMsg_P2C_PVP_Sprite_SyncRoleReplyBlood.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncAssistSkill(Action<GameMsg_P2C_PVP_Sprite_SyncAssistSkill> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncAssistSkill, GameMsg_P2C_PVP_Sprite_SyncAssistSkill.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncBossReplayBlood(Action<GameMsg_P2C_PVP_Sprite_SyncBossReplayBlood> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossReplayBlood, GameMsg_P2C_PVP_Sprite_SyncBossReplayBlood.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegPVPSpriteSyncBossMpChange(Action<GameMsg_P2C_PVP_Sprite_SyncBossMpChange> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncBossMpChange, GameMsg_P2C_PVP_Sprite_SyncBossMpChange.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegSpriteSyncRoleDoSkillAtk(Action<GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncRoleDoSkillAtk, GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void RegSpriteSyncStartAtk(Action<GameMsg_P2C_PVP_Sprite_SyncStartAtk> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SyncStartAtk, GameMsg_P2C_PVP_Sprite_SyncStartAtk.CreateMsg, onReturn, m_SpriteRegs);
        }

        public void SendPVPLogin(uint teamID, uint roleID, Action<GameMsg_P2C_PVP_GameLoginRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_GameLoginRes, GameMsg_P2C_PVP_GameLoginRes.CreateMsg, onReturn, m_PVPRegs);
            GameMsg_C2P_PVP_GameLogin msg = new GameMsg_C2P_PVP_GameLogin();
            msg.m_nTeamID = teamID;
            msg.m_nRoleID = roleID;
            net.SendMsg(msg);
        }

        public void SendPVPSyncRobotScore(uint teamID, uint roleID, Dictionary<uint, PVPRobotScoreInfo> robotScore, ushort round, bool isEnd)
        {
            GameMsg_C2P_PVP_SyncRobot msg = new GameMsg_C2P_PVP_SyncRobot();
            msg.m_nTeamID = teamID;
            msg.m_nRoleID = roleID;
            msg.m_mapRobotScore = robotScore;
            msg.m_nRound = round;
            msg.m_bIsEnd = isEnd;
            net.SendMsg(msg);
        }

        public void SendPVPWaitToStart(uint teamID, uint roleID)
        {
            GameMsg_C2P_PVP_WaitToStart msg = new GameMsg_C2P_PVP_WaitToStart();
            msg.m_nTeamID = teamID;
            msg.m_nRoleID = roleID;
            net.SendMsg(msg);
        }

        public void SendPVPWaitToEnd(uint teamID, uint roleID)
        {
            GameMsg_C2P_PVP_WaitToEnd msg = new GameMsg_C2P_PVP_WaitToEnd();
            msg.m_nTeamID = teamID;
            msg.m_nRoleID = roleID;
            net.SendMsg(msg);
        }

        public void SendMsgPVPSpriteGameLogin(uint teamID, uint roleID, Action<GameMsg_P2C_PVP_Sprite_GameLoginRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_GameLoginRes, GameMsg_P2C_PVP_Sprite_GameLoginRes.CreateMsg, onReturn, m_SpriteRegs);
            GameMsg_C2P_PVP_Sprite_GameLogin msg = new GameMsg_C2P_PVP_Sprite_GameLogin();
            msg.m_nTeamID = teamID;
            msg.m_nRoleID = roleID;
            net.SendMsg(msg);
        }

        public void PVPSpriteSkillAct(uint m_nTeamID, uint m_nRoleID, uint m_nSkillID, byte pos)
        {
            GameMsg_C2P_PVP_Sprite_SkillAct msg = new GameMsg_C2P_PVP_Sprite_SkillAct();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            msg.m_nSkillID = m_nSkillID;
            msg.m_nPos = pos;
            net.SendMsg(msg);
        }

        public void SendPVPSpriteWaitToStart()
        {
            GameMsg_C2P_PVP_Sprite_WaitToStart msg = new GameMsg_C2P_PVP_Sprite_WaitToStart();
            net.SendMsg(msg);
        }

        public void SendPVPSpriteWaitToEnd()
        {
            GameMsg_C2P_PVP_Sprite_WaitToEnd msg = new GameMsg_C2P_PVP_Sprite_WaitToEnd();
            net.SendMsg(msg);
        }

        public void SendPVPSpriteExitGame()
        {
            GameMsg_C2P_PVP_Sprite_ExitGame msg = new GameMsg_C2P_PVP_Sprite_ExitGame();
            net.SendMsg(msg);
        }

        public void PVPSpriteBossShowTimeQTE(uint m_nTeamID, uint m_nRoleID, byte m_nQteType)
        {
            GameMsg_C2P_PVP_Sprite_BossShowTimeQTE msg = new GameMsg_C2P_PVP_Sprite_BossShowTimeQTE();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            msg.m_nQteType = m_nQteType;
            net.SendMsg(msg);
        }

        public void PVPSpriteRoleShowTimeStart(uint m_nTeamID, uint m_nRoleID)
        {
            GameMsg_C2P_PVP_Sprite_RoleShowTimeStart msg = new GameMsg_C2P_PVP_Sprite_RoleShowTimeStart();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            net.SendMsg(msg);
        }

        public void PVPSpriteRoleShowTimeAttack(uint m_nTeamID, uint m_nRoleID)
        {
            GameMsg_C2P_PVP_Sprite_RoleShowTimeAttack msg = new GameMsg_C2P_PVP_Sprite_RoleShowTimeAttack();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            net.SendMsg(msg);
        }

        public void PVPSpriteSetGameSpeed(uint m_nTeamID, uint m_nRoleID, byte m_nSpeed, Action<GameMsg_P2C_PVP_Sprite_SetGameSpeedRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_SetGameSpeedRes, GameMsg_P2C_PVP_Sprite_SetGameSpeedRes.CreateMsg, onReturn, m_SpriteRegs);
            GameMsg_C2P_PVP_Sprite_SetGameSpeed msg = new GameMsg_C2P_PVP_Sprite_SetGameSpeed();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            msg.m_nSpeed = m_nSpeed;
            net.SendMsg(msg);
        }

        public void PVPSpriteAutoGame(uint m_nTeamID, uint m_nRoleID, bool m_bAuto, Action<GameMsg_P2C_PVP_Sprite_AutoGameRes> onReturn)
        {
            Reg(GameMsgType.MSG_P2C_PVP_Sprite_AutoGameRes, GameMsg_P2C_PVP_Sprite_AutoGameRes.CreateMsg, onReturn, m_SpriteRegs);
            GameMsg_C2P_PVP_Sprite_AutoGame msg = new GameMsg_C2P_PVP_Sprite_AutoGame();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            msg.m_bAuto = m_bAuto;
            net.SendMsg(msg);
        }

        public void PVPSpriteRoleShowTimeLongAtk(uint m_nTeamID, uint m_nRoleID, bool m_blAtk)
        {
            GameMsg_C2P_PVP_Sprite_RoleShowTimeLongAtk msg = new GameMsg_C2P_PVP_Sprite_RoleShowTimeLongAtk();
            msg.m_nTeamID = m_nTeamID;
            msg.m_nRoleID = m_nRoleID;
            msg.m_bAtk = m_blAtk;
            net.SendMsg(msg);
        }
    }
}
