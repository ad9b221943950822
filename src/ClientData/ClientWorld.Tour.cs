using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;

namespace ClientData
{
    /// <summary>
    /// The world tour's own state, as the server's replies fill it: a shop's goods and its
    /// refreshes, the fashion puzzles (one bit a lit piece) and the one locked on, the deer's
    /// interactions today, the parachute jumps left, and the tickets and invitations of the paid
    /// scenes. A request with a callback keeps it until its reply comes.
    /// </summary>
    public partial class ClientWorld
    {
        private Dictionary<uint, byte> m_mapExchangeData = new Dictionary<uint, byte>();
        private uint m_MaxRefreshCount;

        /// <summary>The refreshes of the shop used today.</summary>
        public uint RefreshCount { get; private set; }
        /// <summary>What a refresh of the shop costs, in RefreshCurrency.</summary>
        public uint RefreshPrice { get; private set; }
        public MallCurrencyType RefreshCurrency { get; private set; }

        /// <summary>Each puzzle's lit pieces, one bit a piece; null until the server has sent them.</summary>
        public Dictionary<byte, uint> m_dicPuzzleInfo;
        /// <summary>The puzzle the player works on; 0 for none.</summary>
        public uint m_lockPuzzleID;
        /// <summary>The player's interactions with the deer today.</summary>
        public uint m_deerInteractCount;
        /// <summary>Who dances at each place of the scene's stage.</summary>
        private Dictionary<byte, uint> m_DancePos = new Dictionary<byte, uint>();

        /// <summary>The parachute jumps left today.</summary>
        public uint LeftParachutingCount { get; private set; }

        private Action m_OnPuzzleInfo;
        private Action<uint> m_OnLockPuzzle;
        private Action<uint, List<RewardItemElem>> m_OnLightPuzzleCell;
        private Action m_OnDeerInfo;
        private Action<uint, List<RewardItemElem>> m_OnInteractDeer;
        private Action m_OnUseTicket;

        /// <summary>The goods of the shop last asked for: exchange id to times exchanged.</summary>
        public Dictionary<uint, byte> GetmapExchangeData()
        {
            return m_mapExchangeData;
        }

        public uint MaxrefreshCount()
        {
            return m_MaxRefreshCount;
        }

        /// <summary>The player dancing at a place of the stage; 0 when the place is free.</summary>
        public uint GetDancePosRoleID(byte pos)
        {
            uint roleID;
            return m_DancePos.TryGetValue(pos, out roleID) ? roleID : 0;
        }

        /// <summary>Asks a shop's goods; the reply is broadcast as "WorldTourGetExchangeListRes".</summary>
        public void Send_WorldTour_GetExchangeList(byte type)
        {
            GameMsg_C2S_WorldTour_GetExchangeList msg = new GameMsg_C2S_WorldTour_GetExchangeList();
            msg.m_nType = type;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsg_WorldTour_ExchangeRefresh(byte type)
        {
            GameMsg_C2S_WorldTour_ExchangeRefresh msg = new GameMsg_C2S_WorldTour_ExchangeRefresh();
            msg.m_nType = type;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsg_WorldTour_Exchange(byte type, uint exchangeID)
        {
            GameMsg_C2S_WorldTour_Exchange msg = new GameMsg_C2S_WorldTour_Exchange();
            msg.m_nType = type;
            msg.m_nExchangeID = exchangeID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void GetPuzzleInfo(Action onInfo)
        {
            m_OnPuzzleInfo = onInfo;
            SendJigsaw(0, 0, 0);
        }

        public void LockPuzzle(byte jigsawID, Action<uint> onLocked)
        {
            m_OnLockPuzzle = onLocked;
            SendJigsaw(1, jigsawID, 0);
        }

        public void LightPuzzleCell(byte jigsawID, byte pieceID, Action<uint, List<RewardItemElem>> onLit)
        {
            m_OnLightPuzzleCell = onLit;
            SendJigsaw(2, jigsawID, pieceID);
        }

        /// <summary>Asks the deer's day (the interactions so far).</summary>
        public void GetDeerAndFragSendInfo(Action onInfo)
        {
            m_OnDeerInfo = onInfo;
            SendJigsaw(3, 0, 0);
        }

        public void InteractDeer(Action<uint, List<RewardItemElem>> onInteract)
        {
            m_OnInteractDeer = onInteract;
            SendJigsaw(4, 0, 0);
        }

        private void SendJigsaw(byte op, byte jigsawID, byte pieceID)
        {
            GameMsg_C2S_WorldTour_Jigsaw msg = new GameMsg_C2S_WorldTour_Jigsaw();
            msg.m_nOp = op;
            msg.m_nJigsawID = jigsawID;
            msg.m_nPieceID = pieceID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Asks the jumps left; the reply is broadcast as "Str_GetParachutingCountRes".</summary>
        public void SendMsgGetParachutingCount()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_WorldTour_Parachuting());
        }

        /// <summary>Begins a jump; the server's yes is broadcast as "Str_BeginParachutingRes".</summary>
        public void SendMsgBeginParachuting()
        {
            GameMsg_C2S_WorldTour_Parachuting msg = new GameMsg_C2S_WorldTour_Parachuting();
            msg.m_bBegin = true;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Uses a ticket on a paid scene; onUsed runs when the server accepts it.</summary>
        public void SendMsg_UseTicket(uint sceneID, uint itemID, Action onUsed)
        {
            m_OnUseTicket = onUsed;
            GameMsg_C2S_WorldTour_UseTicket msg = new GameMsg_C2S_WorldTour_UseTicket();
            msg.m_nSceneID = sceneID;
            msg.m_nItemID = itemID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Invites a player into a paid scene; the server's yes is broadcast as "Str_TW_InviteUser".</summary>
        public void SendMsg_InviteUser(uint sceneID, uint roleID)
        {
            GameMsg_C2S_WorldTour_InviteUser msg = new GameMsg_C2S_WorldTour_InviteUser();
            msg.m_nSceneID = sceneID;
            msg.m_nRoleID = roleID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        private void RegisterTourMessage()
        {
            CClientCore client = CSingleton<CClientCore>.Singleton;
            client.SetMsgHandler<GameMsg_S2C_WorldTour_GetExchangeListRes>(GameMsgType.MSG_S2C_WorldTour_GetExchangeListRes, GameMsg_S2C_WorldTour_GetExchangeListRes.CreateMsg, OnGetExchangeListRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_ExchangeRefreshRes>(GameMsgType.MSG_S2C_WorldTour_ExchangeRefreshRes, GameMsg_S2C_WorldTour_ExchangeRefreshRes.CreateMsg, OnExchangeRefreshRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_ExchangeRes>(GameMsgType.MSG_S2C_WorldTour_ExchangeRes, GameMsg_S2C_WorldTour_ExchangeRes.CreateMsg, OnExchangeRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_JigsawRes>(GameMsgType.MSG_S2C_WorldTour_JigsawRes, GameMsg_S2C_WorldTour_JigsawRes.CreateMsg, OnJigsawRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_JigsawLockRes>(GameMsgType.MSG_S2C_WorldTour_JigsawLockRes, GameMsg_S2C_WorldTour_JigsawLockRes.CreateMsg, OnJigsawLockRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_JigsawOpenRes>(GameMsgType.MSG_S2C_WorldTour_JigsawOpenRes, GameMsg_S2C_WorldTour_JigsawOpenRes.CreateMsg, OnJigsawOpenRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_GetJigsawDailyRes>(GameMsgType.MSG_S2C_WorldTour_GetJigsawDailyRes, GameMsg_S2C_WorldTour_GetJigsawDailyRes.CreateMsg, OnGetJigsawDailyRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_JigsawInteractionRes>(GameMsgType.MSG_S2C_WorldTour_JigsawInteractionRes, GameMsg_S2C_WorldTour_JigsawInteractionRes.CreateMsg, OnJigsawInteractionRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_ParachutingRes>(GameMsgType.MSG_S2C_WorldTour_ParachutingRes, GameMsg_S2C_WorldTour_ParachutingRes.CreateMsg, OnParachutingRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_UseTicketRes>(GameMsgType.MSG_S2C_WorldTour_UseTicketRes, GameMsg_S2C_WorldTour_UseTicketRes.CreateMsg, OnUseTicketRes);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_NotifyBeginRoomDance>(GameMsgType.MSG_S2C_WorldTour_NotifyBeginRoomDance, GameMsg_S2C_WorldTour_NotifyBeginRoomDance.CreateMsg, OnNotifyBeginRoomDance);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_NotifyEndRoomDance>(GameMsgType.MSG_S2C_WorldTour_NotifyEndRoomDance, GameMsg_S2C_WorldTour_NotifyEndRoomDance.CreateMsg, OnNotifyEndRoomDance);
            client.SetMsgHandler<GameMsg_S2C_WorldTour_InviteUserRes>(GameMsgType.MSG_S2C_WorldTour_InviteUserRes, GameMsg_S2C_WorldTour_InviteUserRes.CreateMsg, OnInviteUserRes);
        }

        private void ClearTourData()
        {
            m_mapExchangeData = new Dictionary<uint, byte>();
            m_MaxRefreshCount = 0;
            RefreshCount = 0;
            RefreshPrice = 0;
            m_dicPuzzleInfo = null;
            m_lockPuzzleID = 0;
            m_deerInteractCount = 0;
            LeftParachutingCount = 0;
            m_DancePos.Clear();
        }

        /// <summary>The shop's goods and refreshes, from a list reply or a refresh reply.</summary>
        private void SetExchangeList(GameMsg_S2C_WorldTour_GetExchangeListRes msg)
        {
            if (msg.m_nResult != 0)
            {
                return;
            }
            m_mapExchangeData = msg.m_mapExchange;
            RefreshCount = msg.m_nRefreshCount;
            m_MaxRefreshCount = msg.m_nMaxRefreshCount;
            RefreshPrice = msg.m_nRefreshPrice;
            RefreshCurrency = (MallCurrencyType)msg.m_nRefreshCurrency;
        }

        private void OnGetExchangeListRes(GameMsg_S2C_WorldTour_GetExchangeListRes msg)
        {
            SetExchangeList(msg);
            Messenger<uint>.Broadcast("WorldTourGetExchangeListRes", msg.m_nResult);
        }

        private void OnExchangeRefreshRes(GameMsg_S2C_WorldTour_ExchangeRefreshRes msg)
        {
            SetExchangeList(msg);
            Messenger<uint>.Broadcast("WorldTourExchangeRefreshRes", msg.m_nResult);
        }

        private void OnExchangeRes(GameMsg_S2C_WorldTour_ExchangeRes msg)
        {
            if (msg.m_nResult == 0)
            {
                byte times;
                m_mapExchangeData.TryGetValue(msg.m_nExchangeID, out times);
                m_mapExchangeData[msg.m_nExchangeID] = (byte)(times + 1);
            }
            Messenger<uint>.Broadcast("WorldTourExchangeRes", msg.m_nResult);
        }

        private void OnJigsawRes(GameMsg_S2C_WorldTour_JigsawRes msg)
        {
            if (msg.m_nResult == 0)
            {
                m_dicPuzzleInfo = msg.m_mapJigsaw;
                m_lockPuzzleID = msg.m_nLockJigsawID;
            }
            Action onInfo = m_OnPuzzleInfo;
            m_OnPuzzleInfo = null;
            if (onInfo != null && msg.m_nResult == 0)
            {
                onInfo();
            }
        }

        private void OnJigsawLockRes(GameMsg_S2C_WorldTour_JigsawLockRes msg)
        {
            if (msg.m_nResult == 0)
            {
                m_lockPuzzleID = msg.m_nJigsawID;
            }
            Action<uint> onLocked = m_OnLockPuzzle;
            m_OnLockPuzzle = null;
            if (onLocked != null)
            {
                onLocked(msg.m_nResult);
            }
        }

        private void OnJigsawOpenRes(GameMsg_S2C_WorldTour_JigsawOpenRes msg)
        {
            if (msg.m_nResult == 0)
            {
                if (m_dicPuzzleInfo == null)
                {
                    m_dicPuzzleInfo = new Dictionary<byte, uint>();
                }
                uint pieces;
                m_dicPuzzleInfo.TryGetValue(msg.m_nJigsawID, out pieces);
                m_dicPuzzleInfo[msg.m_nJigsawID] = pieces | (1u << msg.m_nPieceID);
            }
            Action<uint, List<RewardItemElem>> onLit = m_OnLightPuzzleCell;
            m_OnLightPuzzleCell = null;
            if (onLit != null)
            {
                onLit(msg.m_nResult, msg.m_listReward);
            }
        }

        private void OnGetJigsawDailyRes(GameMsg_S2C_WorldTour_GetJigsawDailyRes msg)
        {
            m_deerInteractCount = msg.m_nInteractCount;
            Action onInfo = m_OnDeerInfo;
            m_OnDeerInfo = null;
            if (onInfo != null)
            {
                onInfo();
            }
        }

        private void OnJigsawInteractionRes(GameMsg_S2C_WorldTour_JigsawInteractionRes msg)
        {
            if (msg.m_nResult == 0)
            {
                m_deerInteractCount = msg.m_nInteractCount;
            }
            Action<uint, List<RewardItemElem>> onInteract = m_OnInteractDeer;
            m_OnInteractDeer = null;
            if (onInteract != null)
            {
                onInteract(msg.m_nResult, msg.m_listReward);
            }
        }

        private void OnParachutingRes(GameMsg_S2C_WorldTour_ParachutingRes msg)
        {
            LeftParachutingCount = msg.m_nLeftCount;
            if (!msg.m_bBegin)
            {
                Messenger.Broadcast("Str_GetParachutingCountRes");
            }
            else if (msg.m_nResult == 0)
            {
                Messenger.Broadcast("Str_BeginParachutingRes");
            }
        }

        private void OnUseTicketRes(GameMsg_S2C_WorldTour_UseTicketRes msg)
        {
            Action onUsed = m_OnUseTicket;
            m_OnUseTicket = null;
            if (msg.m_nResult != 0)
            {
                return;
            }
            SendMsg_GetScenePay();
            if (onUsed != null)
            {
                onUsed();
            }
        }

        private void OnInviteUserRes(GameMsg_S2C_WorldTour_InviteUserRes msg)
        {
            if (msg.m_nResult == 0)
            {
                Messenger.Broadcast("Str_TW_InviteUser");
            }
        }

        /// <summary>A place of the stage is taken: the stage windows hear "Str_BeginRoomDance".</summary>
        private void OnNotifyBeginRoomDance(GameMsg_S2C_WorldTour_NotifyBeginRoomDance msg)
        {
            m_DancePos[msg.m_nPos] = msg.m_nRoleID;
            Messenger<byte, bool>.Broadcast("Str_BeginRoomDance", msg.m_nPos, msg.m_bOnHook);
        }

        /// <summary>A place of the stage is freed: the stage windows hear "Str_EndRoomDance".</summary>
        private void OnNotifyEndRoomDance(GameMsg_S2C_WorldTour_NotifyEndRoomDance msg)
        {
            m_DancePos.Remove(msg.m_nPos);
            Messenger<uint, byte>.Broadcast("Str_EndRoomDance", msg.m_nRoleID, msg.m_nPos);
        }
    }
}
