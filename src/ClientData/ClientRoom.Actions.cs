using Common;
using Common.Messenger;
using Room;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;

namespace ClientData
{
    /// <summary>
    /// What the player does in the room: action cards alone or with another player, moving and
    /// flying, the host's and the wedding's requests, the room's match and star boss. The server
    /// tells the whole room of the cards played (kept in the room's info and played on the
    /// players' models) and the dance started, and the host why the room could not be handed on
    /// or a player put out.
    /// </summary>
    public partial class ClientRoom
    {
        public void ReqPlayerUseAniCard(uint cardID, uint recvRoleID = 0)
        {
            GameMsg_C2S_UseAniCard msg = new GameMsg_C2S_UseAniCard();
            msg.m_nCardID = cardID;
            msg.m_nRecvRoleID = recvRoleID;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void ReqStopAniCard()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_StopAniCard());
        }

        /// <summary>Answers a player who asked to play a card with the player.</summary>
        public void RespAniCardInvite(uint cardID, uint inviteRoleID, bool accept)
        {
            GameMsg_C2S_RespAniCardInvite msg = new GameMsg_C2S_RespAniCardInvite();
            msg.m_nCardID = cardID;
            msg.m_nInviteRoleID = inviteRoleID;
            msg.m_bAccept = accept;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Moves the player to a point in the room's own space.</summary>
        public void ReqPlayerMoveTo(Vector3 localPos)
        {
            GameMsg_C2S_RoomPlayerMoveTo msg = new GameMsg_C2S_RoomPlayerMoveTo();
            msg.m_fX = localPos.x;
            msg.m_fY = localPos.y;
            msg.m_fZ = localPos.z;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Takes off or lands, from (or onto) a point in the room's own space.</summary>
        public void ChangeFlightState(RoomRoleMoveType moveType, Vector3 localPos)
        {
            GameMsg_C2S_ChangeRoleMoveType msg = new GameMsg_C2S_ChangeRoleMoveType();
            msg.m_nMoveType = (byte)moveType;
            msg.m_fX = localPos.x;
            msg.m_fY = localPos.y;
            msg.m_fZ = localPos.z;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Walks, or rides the spirit, where the player stands.</summary>
        public void SendMsgChangeRoleMoveType(RoomRoleMoveType moveType)
        {
            RoomPlayer player = AppInterface.RoomModule.RoomPlayer;
            Vector3 pos = player != null && player.player != null ? player.player.transform.localPosition : Vector3.zero;
            ChangeFlightState(moveType, pos);
        }

        public void SendMsgChangeCarriedBabyView(bool babyView)
        {
            GameMsg_C2S_ChangeCarriedBabyView msg = new GameMsg_C2S_ChangeCarriedBabyView();
            msg.m_bBabyView = babyView;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Turns the awakened clothes to a colour state (ClothColor.ColorState).</summary>
        public void SendMsgAwake(byte colorState)
        {
            GameMsg_C2S_RoomClothAwake msg = new GameMsg_C2S_RoomClothAwake();
            msg.m_nColorState = colorState;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Hands the room to the player at a place; a refusal is broadcast as str_CallbackChangeRoomHostFail.</summary>
        public void SendMsgChangeRoomHost(short newHostPos)
        {
            GameMsg_C2S_ChangeRoomHost msg = new GameMsg_C2S_ChangeRoomHost();
            msg.m_nNewHostPos = newHostPos;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Puts the player at a place out of the room; a refusal is broadcast as str_CallbackKickPlayerFail.</summary>
        public void SendMsgKickPlayer(short rolePos)
        {
            GameMsg_C2S_KickPlayer msg = new GameMsg_C2S_KickPlayer();
            msg.m_nRolePos = rolePos;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        private void OnKickPlayerFail(GameMsg_S2C_KickPlayerFail msg)
        {
            Messenger<EKickPlayerRes>.Broadcast(str_CallbackKickPlayerFail, msg.m_nResult);
        }

        public void SendMsgChangeRoomRolePosLevel(short rolePos, bool promote)
        {
            GameMsg_C2S_ChangeRoomRolePosLevel msg = new GameMsg_C2S_ChangeRoomRolePosLevel();
            msg.m_nRolePos = rolePos;
            msg.m_bPromote = promote;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>The host starts the room's dance with what the room is set to.</summary>
        public void SendMsgRequestToStart()
        {
            GameMsg_C2S_RequestToStart msg = new GameMsg_C2S_RequestToStart();
            msg.m_nMusicID = m_CurrRoomInfo.chooseSongId;
            msg.m_nMusicMode = (byte)m_CurrRoomInfo.chooseGameMode;
            msg.m_nMusicLevel = (byte)m_CurrRoomInfo.chooseGameLevel;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The room's dance starts (or the host is told why not): every player's room takes the
        /// song, mode, level and stage it starts with, and the start is broadcast as
        /// str_CallbackRequestToStartRes.
        /// </summary>
        private void OnRequestToStartRes(GameMsg_S2C_RequestToStartRes msg)
        {
            if (msg.m_nResult == ERequestToStartRes.ERequestToStartRes_Success)
            {
                m_CurrRoomInfo.chooseSongId = msg.m_nMusicID;
                m_CurrRoomInfo.chooseGameMode = (Dance.eDanceGameMode)msg.m_nMusicMode;
                m_CurrRoomInfo.chooseGameLevel = (SongLevel)msg.m_nMusicLevel;
                m_CurrRoomInfo.chooseSceneId = (int)msg.m_nScene;
            }
            Messenger<ERequestToStartRes>.Broadcast(str_CallbackRequestToStartRes, msg.m_nResult);
        }

        public void SendMsgStartWedding()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_StartWedding());
        }

        public void SendMsgChangeRoomStarSignBossID(byte bossID)
        {
            GameMsg_C2S_ChangeRoomStarSignBossID msg = new GameMsg_C2S_ChangeRoomStarSignBossID();
            msg.m_nBossID = bossID;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgAutoMatch()
        {
            GameMsg_C2S_RoomAutoMatch msg = new GameMsg_C2S_RoomAutoMatch();
            msg.m_bStart = true;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgCancelAutoMatch()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_RoomAutoMatch());
        }

        /// <summary>The player starts a pastime alone, during which others' invitations are turned down.</summary>
        public void SendEnterCurActionStateForSingle(eActionRefuseState state)
        {
            GameMsg_C2S_ChangeActionState msg = new GameMsg_C2S_ChangeActionState();
            msg.m_nState = (byte)state;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendExitCurActionStateForSingle()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_ChangeActionState());
        }

        /// <summary>Goes to the room where another player is.</summary>
        public void TraceRoomRole(uint roleID)
        {
            GameMsg_C2S_TraceRoomRole msg = new GameMsg_C2S_TraceRoomRole();
            msg.m_nRoleID = roleID;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        private void RegisterActionMessage()
        {
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc, GameMsg_S2C_CreateRoomSuc.CreateMsg, OnCreateRoomSuc);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyUseAniCard>(GameMsgType.MSG_S2C_NotifyUseAniCard, GameMsg_S2C_NotifyUseAniCard.CreateMsg, OnNotifyUseAniCard);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyStopAniCard>(GameMsgType.MSG_S2C_NotifyStopAniCard, GameMsg_S2C_NotifyStopAniCard.CreateMsg, OnNotifyStopAniCard);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_RequestToStartRes>(GameMsgType.MSG_S2C_RequestToStartRes, GameMsg_S2C_RequestToStartRes.CreateMsg, OnRequestToStartRes);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_KickPlayerFail>(GameMsgType.MSG_S2C_KickPlayerFail, GameMsg_S2C_KickPlayerFail.CreateMsg, OnKickPlayerFail);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_NotifyChangeRoomHost>(GameMsgType.MSG_S2C_NotifyChangeRoomHost, GameMsg_S2C_NotifyChangeRoomHost.CreateMsg, OnNotifyChangeRoomHost);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeRoomHostFail>(GameMsgType.MSG_S2C_ChangeRoomHostFail, GameMsg_S2C_ChangeRoomHostFail.CreateMsg, OnChangeRoomHostFail);
        }

        /// <summary>
        /// A player of the room plays a card: it is kept as that player's, and played on the
        /// models of the room, with the other player's where there is one.
        /// </summary>
        private void OnNotifyUseAniCard(GameMsg_S2C_NotifyUseAniCard msg)
        {
            RoomPlayerAniCardInfo info = new RoomPlayerAniCardInfo();
            info.SendID = msg.m_nSendRoleID;
            info.RecvID = msg.m_nRecvRoleID;
            info.CardID = msg.m_nCardID;
            m_CurrRoomInfo.SetAnimCard(info);
            RoomBase room = AppInterface.RoomModule.GetRoom();
            RoomPlayer sender = room != null ? room.GetRoomPlayer(info.SendID) : null;
            if (sender == null || sender.player == null)
            {
                return;
            }
            uint sendID = info.SendID;
            Dance.AnimationCard card = new Dance.AnimationCard(info.CardID);
            RoomPlayer recver = info.RecvID != 0 ? room.GetRoomPlayer(info.RecvID) : null;
            if (recver != null && recver.player != null)
            {
                sender.player.PlayDoubleCardAnim(card, recver.player, () => m_CurrRoomInfo.RemoveAnimCard(sendID));
            }
            else
            {
                sender.player.PlayCardAnimation(card, () => m_CurrRoomInfo.RemoveAnimCard(sendID));
            }
        }

        private void OnNotifyStopAniCard(GameMsg_S2C_NotifyStopAniCard msg)
        {
            RoomPlayerAniCardInfo info = m_CurrRoomInfo.GetAnimCardInfo(msg.m_nRoleID);
            m_CurrRoomInfo.RemoveAnimCard(msg.m_nRoleID);
            RoomBase room = AppInterface.RoomModule.GetRoom();
            RoomPlayer player = room != null && info != null ? room.GetRoomPlayer(info.SendID) : null;
            if (player != null && player.player != null)
            {
                player.player.StopCardAnimation();
            }
            if (info != null)
            {
                Messenger<uint, uint, uint>.Broadcast("AniCardStop", info.CardID, info.SendID, info.RecvID);
            }
        }

        private void OnChangeRoomHostFail(GameMsg_S2C_ChangeRoomHostFail msg)
        {
            Messenger<EChangeRoomHostRes>.Broadcast(str_CallbackChangeRoomHostFail, (EChangeRoomHostRes)msg.m_nResult);
        }
    }
}
