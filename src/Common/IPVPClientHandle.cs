/*
 * Declares the client handle for the PVP server link. Connect and DisConnect manage the
 * connection, methods that take team and role ids send requests, and methods that take an Action
 * register a handler for one message type. A second group serves the sprite brawl mode, with its
 * own login, start, skill, show-time, buff, rank, speed and exit messages. RemovePVPReg and
 * RemoveSpriteHandle are the only members that take nothing back.
 */
using UnityGMClient;
using System.Collections.Generic;
using System;

namespace Common
{
    /// 连接服务器创建角色模块，网络请求与接收
    public interface IPVPClientHandle : IModule
    {
        /// <summary>
        /// Connection and disconnection are reported through the two CClientCore delegates, not
        /// through a return value.
        /// </summary>
        void Connect(string server, int port, CClientCore.MsgCallbackConnect connectAction, CClientCore.MsgCallbackDisconnect disconnectAction);
        void DisConnect();

        /// <summary>
        /// The login reply is not returned; it reaches the caller later through onReturn.
        /// </summary>
        void SendPVPLogin(uint teamID,uint roleID, Action<GameMsg_P2C_PVP_GameLoginRes> onReturn);
        /// <summary>
        /// Robot scores are keyed by uint and sent for one round; the isEnd flag goes with them.
        /// </summary>
        void SendPVPSyncRobotScore(uint teamID, uint roleID, Dictionary<uint, PVPRobotScoreInfo> robotScore, ushort round, bool isEnd);
        void RegPVPSyncRobotScore(Action<GameMsg_P2C_PVP_SyncRobot> onReturn);
        /// <summary>
        /// The caller builds the round-mark message itself; replies come as a different message
        /// type, which is registered through RegPVPRoundMarkRes.
        /// </summary>
        void SendPVPRoundMark(GameMsg_C2P_SyncRoundMark msg);
        void RegPVPRoundMarkRes(Action<GameMsg_P2C_SyncRoundMark> onReturn);
        void RegPVPStartGame(Action<GameMsg_P2C_PVP_StartGame> onReturn);
        void SendPVPWaitToStart(uint teamID, uint roleID);
        void RegPVPStartToDance(Action<GameMsg_P2C_PVP_StartToDancing> onReturn);
        void SendPVPWaitToEnd(uint teamID, uint roleID);
        void RemovePVPReg();
        /// <summary>
        /// Takes a ping message that the caller has built.
        /// </summary>
        void SendMsgLoginHeartBeatResponse(GameMsg_MSG_C2P_PVP_Ping msg);
        void InitServerConnect();

        // 精灵大乱斗
        void SendMsgPVPSpriteGameLogin(uint teamID, uint roleID, Action<GameMsg_P2C_PVP_Sprite_GameLoginRes> onReturn);
        void RegPVPSpriteStartGame(Action<GameMsg_P2C_PVP_Sprite_StartGame> onReturn);
        /// <summary>
        /// 精灵技能释放 pos 可为-1;
        /// </summary>
        void PVPSpriteSkillAct(uint m_nTeamID, uint m_nRoleID, uint m_nSkillID, byte pos);
        void PVPSpriteReborn(Action<GameMsg_C2P_PVP_SpriteReborn> onReturn);
        void PVPSpriteRebornRes(Action<MSG_P2C_PVP_Sprite_RebornRes> onReturn);
        void PVPSpriteShowTimeStart(Action<GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes> onReturn);
        void PVPSpriteSyncWarRankNpc(Action<GameMsg_P2C_PVP_Sprite_SyncWarRankNpc> onReturn);
        void PVPSpriteSyncWarRank(Action<GameMsg_P2C_PVP_Sprite_SyncWarRank> onReturn);
        void PVPSpriteSyncSyncTeamRole(Action<GameMsg_P2C_PVP_Sprite_SyncTeamRole> onReturn);
        void PVPSpriteSyncDelBuff(Action<GameMsg_P2C_PVP_Sprite_SyncDelBuff> onReturn);
        void PVPSpriteSyncAddBuff(Action<GameMsg_P2C_PVP_Sprite_SyncAddBuff> onReturn);
        void PVPSpriteSyncShowTimeStart(Action<GameMsg_P2C_PVP_Sprite_SyncBossShowTimeStart> onReturn);
        void PVPSpriteRoleShowTimeEnd(Action<GameMsg_P2C_PVP_Sprite_SyncRoleShowTimeEnd> onReturn);
        void PVPSpriteSyncGameSpeed(Action<GameMsg_P2C_PVP_Sprite_SyncSetGameSpeed> onReturn);
        /// <summary>
        /// This overload only registers a handler for the auto-game sync message; the overload at
        /// PVPSpriteAutoGame with ids sends the auto flag.
        /// </summary>
        void PVPSpriteAutoGame(Action<GameMsg_P2C_PVP_Sprite_SyncAutoGame> onReturn);
        void PVPSpritGameEnd(Action<GameMsg_P2C_PVP_Sprite_SyncGameEnd> onReturn);
        /// <summary>
        /// The sprite wait, exit and end sends take no ids, unlike SendPVPWaitToStart and
        /// SendPVPWaitToEnd.
        /// </summary>
        void SendPVPSpriteWaitToStart();
        void RegPVPSpriteStartToBattle(Action<GameMsg_P2C_PVP_Sprite_StartToBattle> onReturn);
        void SendPVPSpriteWaitToEnd();
        void RegPVPSpriteGameFinish(Action<GameMsg_P2C_PVP_Sprite_GameFinish> onReturn);

        void SendPVPSpriteExitGame();
        void RegPVPSpriteSyncExitGame(Action<GameMsg_P2C_PVP_Sprite_SyncExitGame> onReturn);
        /// 精灵大乱斗游戏过程攻击 
        void PVPSpriteBossShowTimeQTE(uint m_nTeamID, uint m_nRoleID, byte m_nQteType);
        void PVPSpriteRoleShowTimeStart(uint m_nTeamID, uint m_nRoleID );
        void PVPSpriteRoleShowTimeAttack(uint m_nTeamID, uint m_nRoleID );
        /// <summary>
        /// The speed is sent as a byte, and the response comes back through onReturn.
        /// </summary>
        void PVPSpriteSetGameSpeed(uint m_nTeamID, uint m_nRoleID,byte m_nSpeed, Action<GameMsg_P2C_PVP_Sprite_SetGameSpeedRes> onReturn);
        void PVPSpriteAutoGame(uint m_nTeamID, uint m_nRoleID, bool m_bAuto, Action<GameMsg_P2C_PVP_Sprite_AutoGameRes> onReturn);
        void PVPSpriteRoleShowTimeLongAtk(uint m_nTeamID, uint m_nRoleID, bool m_blAtk);

        /// <summary>
        /// Each Reg method from here on registers a handler that is passed its typed sync message.
        /// </summary>
        void RegPVPSpriteSyncAutoGameShowtimeStart(Action<GameMsg_P2C_PVP_Sprite_SyncAutoGameShowtimeStart> onReturn);
        void RegPVPSpriteSyncBossShowTimeEnd(Action<GameMsg_P2C_PVP_Sprite_SyncBossShowTimeEnd> onReturn);
        void RegPVPSpriteSyncRoleReplyBlood(Action<GameMsg_P2C_PVP_Sprite_SyncRoleReplyBlood> onReturn);
        void RegPVPSpriteSyncAssistSkill(Action<GameMsg_P2C_PVP_Sprite_SyncAssistSkill> onReturn);
        void RegPVPSpriteSyncBossReplayBlood(Action<GameMsg_P2C_PVP_Sprite_SyncBossReplayBlood> onReturn);
        void RegPVPSpriteSyncBossMpChange(Action<GameMsg_P2C_PVP_Sprite_SyncBossMpChange> onReturn);
        void RegSpriteSyncRoleDoSkillAtk(Action<GameMsg_P2C_PVP_Sprite_SyncRoleDoSkillAtk> onReturn);
        void RegSpriteSyncStartAtk(Action<GameMsg_P2C_PVP_Sprite_SyncStartAtk> onReturn);
        void RemoveSpriteHandle();

    }
}
