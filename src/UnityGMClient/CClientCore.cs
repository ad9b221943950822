namespace UnityGMClient
{
    using System;
    using System.Collections.Generic;
    using Common;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The client's handle on the game server (AppInterface.ClientHandle). Each SendMsg method
    /// builds its request, sends it, and hands the matching reply to the callback it was given;
    /// each Reg method sets the callback of a message the server pushes. Update, once a frame,
    /// takes what the link received and dispatches it: the connect notices, the replies that this
    /// class registered, then those that a processor claims.
    /// </summary>
    public class CClientCore : CSingleton<CClientCore>, INetworkModule
    {
        public delegate void MsgCallbackConnect(GameMsg_Connect msg);
        public delegate void MsgCallbackDisconnect(GameMsg_Disconnect msg);
        public delegate void MsgCallBackBuyYachtRes(GameMsg_S2C_Party_BuyRes msg);
        public delegate void MsgCallBackCeratePartyRes(GameMsg_S2C_Party_CreateRes msg);
        public delegate void MsgCallBackDelFishRes(GameMsg_S2C_DeleteAquariumRes msg);
        public delegate void MsgCallBackEnWaterRes(GameMsg_S2C_IntoAquariumRes msg);
        public delegate void MsgCallBackEndFishRes(GameMsg_S2C_EndFishingRes msg);
        public delegate void MsgCallBackExchangeFishRes(GameMsg_S2C_ExchangeRes msg);
        public delegate void MsgCallBackExtendAquariumCupRes(GameMsg_S2C_ExtendAquariumRes msg);
        public delegate void MsgCallBackFeedFishRes(GameMsg_S2C_FeedRes msg);
        public delegate void MsgCallBackFishCollectRes(GameMsg_S2C_CollectRes msg);
        public delegate void MsgCallBackFishEatRes(GameMsg_S2C_EatRes msg);
        public delegate void MsgCallBackFishHandBookRes(GameMsg_S2C_FishHandbookRes msg);
        public delegate void MsgCallBackGetFishRewardRes(GameMsg_S2C_RewardRes msg);
        public delegate void MsgCallBackGetMyAquariumDataRes(GameMsg_S2C_Daily msg);
        public delegate void MsgCallBackGetMyAquariumInfoRes(GameMsg_S2C_GetFishRes msg);
        public delegate void MsgCallBackGetMyPartyInfoRes(GameMsg_S2C_Party_InfoRes msg);
        public delegate void MsgCallBackGetPartyRoomListRes(GameMsg_S2C_Party_ListRes msg);
        public delegate void MsgCallBackJoinPartyRes(GameMsg_S2C_Party_JoinRes msg);
        public delegate void MsgCallBackNotifyInviteRole(GameMsg_S2C_Party_NotifyInviteRole msg);
        public delegate void MsgCallBackPartyQuickEnterRes(GameMsg_S2C_Party_QuickEnterRes msg);
        public delegate void MsgCallBackReSetPartyRes(GameMsg_S2C_Party_SetRes msg);
        public delegate void MsgCallBackRecycleFishRes(GameMsg_S2C_RecycleRes msg);
        public delegate void MsgCallBackRewardAllRes(GameMsg_S2C_RewardAllRes msg);
        public delegate void MsgCallBackSearchMyInviteRes(GameMsg_S2C_Party_InviteListRes msg);
        public delegate void MsgCallBackSearchPartyRes(GameMsg_S2C_Party_SearchRes msg);
        public delegate void MsgCallBackSendFishRes(GameMsg_S2C_SendFamilyRes msg);
        public delegate void MsgCallBackStartFishRes(GameMsg_S2C_StartFishingRes msg);
        public delegate void MsgCallBackVisitRes(GameMsg_S2C_VisitRes msg);
        public delegate void MsgCallbackChangeStarSignHandle(GameMsg_S2C_StarSign_SwitchRes msg);
        public delegate void MsgCallbackChartCallHandle(GameMsg_S2C_StarSign_OpenChartRes msg);
        public delegate void MsgCallbackDeleteRandQuestRes(GameMsg_S2C_DeleteRandQuestRes msg);
        public delegate void MsgCallbackDoNewTestOpenBox(GameMsg_S2C_Sprite_NewDoTestOpenBoxRes msg);
        public delegate void MsgCallbackGetQuestRewardRes(GameMsg_S2C_GetQuestRewardRes msg);
        public delegate void MsgCallbackInjectStarSandHandle(GameMsg_S2C_StarSign_InjectSandRes msg);
        public delegate void MsgCallbackRandQuest(GameMsg_S2C_RandQuestRes msg);
        public delegate void MsgCallbackSpiritDoNewTest(GameMsg_S2C_Sprite_NewDoTestRes msg);
        public delegate void MsgCallbackSpriteCatchRes(GameMsg_S2C_Sprite_CatchRes msg);
        public delegate void MsgCallbackSpriteChallengeWithchRes(GameMsg_S2C_Sprite_ChallengeWitchRes msg);
        public delegate void MsgCallbackSpriteChangeArea(GameMsg_S2C_Sprite_ChangeAreaRes msg);
        public delegate void MsgCallbackSpriteChangeCarriedRes(GameMsg_S2C_Sprite_ChangeCarriedRes msg);
        public delegate void MsgCallbackSpriteChangeNameRes(GameMsg_S2C_Sprite_ChangeNameRes msg);
        public delegate void MsgCallbackSpriteDestinyOpenBox(GameMsg_S2C_Sprite_DestinyOpenBoxRes msg);
        public delegate void MsgCallbackSpriteDestinyRandom(GameMsg_S2C_Sprite_DestinyRandomRes msg);
        public delegate void MsgCallbackSpriteDoSlotMachineRes(GameMsg_S2C_Sprite_DoSlotMachineRes msg);
        public delegate void MsgCallbackSpriteDoSportsMeeting(GameMsg_S2C_Sprite_DoSportsMeetingRes msg);
        public delegate void MsgCallbackSpriteDoTest(GameMsg_S2C_Sprite_DoTestRes msg);
        public delegate void MsgCallbackSpriteEvolveRes(GameMsg_S2C_Sprite_EvolveRes msg);
        public delegate void MsgCallbackSpriteExchangeRefreshRes(GameMsg_S2C_Sprite_ExchangeRefreshRes msg);
        public delegate void MsgCallbackSpriteExchangeRes(GameMsg_S2C_Sprite_ExchangeRes msg);
        public delegate void MsgCallbackSpriteExchangeUnlockRes(GameMsg_S2C_Sprite_ExchangeUnlockRes msg);
        public delegate void MsgCallbackSpriteFeedingRes(GameMsg_S2C_Sprite_FeedingRes msg);
        public delegate void MsgCallbackSpriteGetCarrySkillRewardRes(GameMsg_S2C_Sprite_GetCarrySkillRewardRes msg);
        public delegate void MsgCallbackSpriteGetExchangeListRes(GameMsg_S2C_Sprite_GetExchangeListRes msg);
        public delegate void MsgCallbackSpriteGetMagicArrayListRes(GameMsg_S2C_Sprite_GetMagicArrayListRes msg);
        public delegate void MsgCallbackSpriteHatchRes(GameMsg_S2C_Sprite_HatchRes msg);
        public delegate void MsgCallbackSpriteLevelUpRes(GameMsg_S2C_Sprite_LevelUpRes msg);
        public delegate void MsgCallbackSpriteMagicArrayReceiveRes(GameMsg_S2C_Sprite_MagicArrayReceiveRes msg);
        public delegate void MsgCallbackSpriteMagicArrayReplaceRes(GameMsg_S2C_Sprite_MagicArrayReplaceRes msg);
        public delegate void MsgCallbackSpriteMagicArraySpeedUpRes(GameMsg_S2C_Sprite_MagicArraySpeedUpRes msg);
        public delegate void MsgCallbackSpriteMagicArrayUnlockRes(GameMsg_S2C_Sprite_MagicArrayUnlockRes msg);
        public delegate void MsgCallbackSpriteSportsBettingRes(GameMsg_S2C_Sprite_SportsBettingRes msg);
        public delegate void MsgCallbackSpriteSummonRes(GameMsg_S2C_Sprite_SummonRes msg);
        public delegate void MsgCallbackSpriteUseStarSkill(GameMsg_S2C_Sprite_UseStarSkillRes msg);
        public delegate void MsgCallbackSubmitQuest(GameMsg_S2C_SubmitQuestRes msg);
        public delegate void NotifySpriteInfo(GameMsg_S2C_SyncSpriteInfo msg);
        public delegate void NotifySpriteRefreshPoint(GameMsg_S2C_SyncSpriteRefreshPoint msg);
        public delegate void NotifySpriteRefreshPointState(GameMsg_S2C_SyncSpriteRefreshPointState msg);
        public delegate void NotifySpriteUsingStarSkill(GameMsg_S2C_SyncSpriteStarSkill msg);
        public delegate void NotifyUpdateRoomRoleLevel(GameMsg_S2C_UpdateRoleLevel msg);
        public delegate void NotifyUpdateRoomRoleName(GameMsg_S2C_UpdateRoleName msg);
        public delegate void PushMsgGetStarSignInfoHandle(GameMsg_S2C_StarSign_SyncInfo msg);
        public delegate void PushMsgQuestList(GameMsg_S2C_GetQuestListRes msg);
        public delegate void PushMsgRefreshItemForOther(GameMsg_S2C_RefreshItemForOther msg);
        public delegate void PushMsgRoleVIPInfoChangedNew(GameMsg_S2C_NotifyRoleVIPInfoChanged msg);
        public delegate void PushMsgSpriteCarrySkillTrigger(GameMsg_S2C_Sprite_CarrySkillTrigger msg);
        public delegate void PushMsgSpriteSelfSprites(GameMsg_S2C_Sprite_SyncSelfSprites msg);
        public delegate void PushMsgUpdateQuestDay(GameMsg_S2C_UpdateQuestDayRes msg);
        public delegate void PushMsgUpdateQuestMonth(GameMsg_S2C_UpdateQuestMonthRes msg);
        public delegate void PushMsgUpdateQuestRes(GameMsg_S2C_UpdateQuestRes msg);
        public delegate void UpdateDanceGroupName(GameMsg_S2C_UpdateDanceGroupName msg);

        private MsgCallbackConnect m_ConnectCallback;
        private MsgCallbackDisconnect m_DisconnectCallback;
        private Dictionary<ushort, Action<GameMsgBase>> m_MsgHandlers = new Dictionary<ushort, Action<GameMsgBase>>();
        private Dictionary<ushort, Action<GameMsgBase>> m_MsgCallbacks = new Dictionary<ushort, Action<GameMsgBase>>();
        private List<IMsgProcesser> m_Processers = new List<IMsgProcesser>();
        private DanceGroupMsgProcesser m_DanceGroupProcesser = new DanceGroupMsgProcesser();
        private CoupleMsgProcesser m_CoupleProcesser = new CoupleMsgProcesser();
        private FamilyMsgProcesser m_FamilyProcesser = new FamilyMsgProcesser();
        private StarlightTheatreMsgProgresser m_StarlightTheatreProcesser = new StarlightTheatreMsgProgresser();
        private VIPMsgProgresser m_VIPProcesser = new VIPMsgProgresser();
        private FishProcesser m_FishProcesser = new FishProcesser();
        private PartyProcesser m_PartyProcesser = new PartyProcesser();

        /// <summary>
        /// The quest replies' hooks, which ClientTask sets.
        /// </summary>
        public readonly QuestMsgProgresser QuestProcesser = new QuestMsgProgresser();

        /// <summary>
        /// The spirit replies' hooks, which ClientSpirit sets.
        /// </summary>
        public readonly SpriteMsgProgresser SpriteProcesser = new SpriteMsgProgresser();

        /// <summary>
        /// The star sign replies' hooks, which ClientStarSign sets.
        /// </summary>
        public readonly StarSignMsgProcesser StarSignProcesser = new StarSignMsgProcesser();

        /// <summary>
        /// The idol replies' hooks, which ClientIdol sets.
        /// </summary>
        public readonly IdolMsgProcesser IdolProcesser = new IdolMsgProcesser();

        /// <summary>
        /// The server's sync messages' hooks, which the client data classes set.
        /// </summary>
        public readonly SyncMsgProgresser SyncProcesser = new SyncMsgProgresser();

        public CClientCore()
        {
            m_Processers.Add(m_DanceGroupProcesser);
            m_Processers.Add(m_CoupleProcesser);
            m_Processers.Add(m_FamilyProcesser);
            m_Processers.Add(m_StarlightTheatreProcesser);
            m_Processers.Add(m_VIPProcesser);
            m_Processers.Add(m_FishProcesser);
            m_Processers.Add(m_PartyProcesser);
            m_Processers.Add(QuestProcesser);
            m_Processers.Add(SpriteProcesser);
            m_Processers.Add(StarSignProcesser);
            m_Processers.Add(IdolProcesser);
            m_Processers.Add(SyncProcesser);
            m_Processers.Add(new WorldMsgProgresser());
            for (int i = 0; i < m_Processers.Count; ++i)
            {
                m_Processers[i].RegMsgConstruct();
            }
        }

        #region 连接
        public void Connect(string server, int port, MsgCallbackConnect connectAction, MsgCallbackDisconnect disconnectAction)
        {
            m_ConnectCallback = connectAction;
            m_DisconnectCallback = disconnectAction;
            CGameClient.Singleton.net.Connect(server, port);
        }

        public void DisConnect()
        {
            CGameClient.Singleton.net.Disconnect();
        }

        public bool IsConnectGate()
        {
            return CGameClient.Singleton.net.IsConnected;
        }
        #endregion

        #region IModule
        public void Start()
        {
        }

        /// <summary>
        /// Dispatches every message received since the last frame, on the main thread.
        /// </summary>
        public void Update()
        {
            XLuaGameMsgBase msg;
            while (CGameClient.Singleton.msgQueue.TryDequeue(out msg))
            {
                DispatchMsg(msg);
            }
        }

        public void OnGUI()
        {
        }

        public void LateUpdate()
        {
        }
        #endregion

        private void DispatchMsg(XLuaGameMsgBase msg)
        {
            if (msg is GameMsg_Connect)
            {
                if (m_ConnectCallback != null)
                {
                    m_ConnectCallback((GameMsg_Connect)msg);
                }
                return;
            }
            if (msg is GameMsg_Disconnect)
            {
                if (m_DisconnectCallback != null)
                {
                    m_DisconnectCallback((GameMsg_Disconnect)msg);
                }
                return;
            }
            Action<GameMsgBase> handler;
            if (m_MsgCallbacks.TryGetValue(msg.MsgId, out handler))
            {
                // A request's callback answers its one reply; pushes of the same type then go
                // to the registered handler again.
                m_MsgCallbacks.Remove(msg.MsgId);
                handler((GameMsgBase)msg);
                return;
            }
            if (m_MsgHandlers.TryGetValue(msg.MsgId, out handler))
            {
                handler((GameMsgBase)msg);
                return;
            }
            GameMsgBase gameMsg = msg as GameMsgBase;
            for (int i = 0; gameMsg != null && i < m_Processers.Count; ++i)
            {
                if (m_Processers[i].ContainsMsgProcesser(msg.MsgId))
                {
                    m_Processers[i].DispatchMsg(gameMsg);
                    return;
                }
            }
            CSingleton<CTrace>.Singleton.warn("CClientCore ignore msg, msg id = {0}", msg.MsgId);
        }

        /// <summary>
        /// Registers how the reply of type msgType is built and sets (or, with null, clears) its
        /// callback.
        /// </summary>
        public void SetMsgHandler<T>(GameMsgType msgType, MsgMap.MsgConstruct constructer, Action<T> onReturn) where T : GameMsgBase
        {
            CGameClient.Singleton.msgMap.AddMsgConstructer(msgType, constructer);
            SetMsgHandler(msgType, onReturn);
        }

        /// <summary>
        /// Sets (or, with null, clears) the callback of a message that another link's map builds,
        /// such as the PVP server's.
        /// </summary>
        public void SetMsgHandler<T>(GameMsgType msgType, Action<T> onReturn) where T : GameMsgBase
        {
            if (onReturn == null)
            {
                m_MsgHandlers.Remove((ushort)msgType);
            }
            else
            {
                m_MsgHandlers[(ushort)msgType] = msg => onReturn(msg as T);
            }
        }

        /// <summary>
        /// The aquarium's and fishing's replies go to this processor's callbacks.
        /// </summary>
        public FishProcesser FishHandle
        {
            get { return m_FishProcesser; }
        }

        /// <summary>
        /// The yacht parties' replies go to this processor's callbacks.
        /// </summary>
        public PartyProcesser PartyHandle
        {
            get { return m_PartyProcesser; }
        }

        /// <summary>
        /// The dance group's and its god's replies go to this processor's callbacks.
        /// </summary>
        public DanceGroupMsgProcesser DanceGroupHandle
        {
            get { return m_DanceGroupProcesser; }
        }

        public bool SendMsg(GameMsgBase msg)
        {
            return CGameClient.Singleton.net.SendMsg(msg);
        }

        /// <summary>
        /// Sends the request; its reply of type resType goes once to onReturn (when given).
        /// </summary>
        private void SendMsg<T>(GameMsgBase msg, GameMsgType resType, MsgMap.MsgConstruct constructer, Action<T> onReturn) where T : GameMsgBase
        {
            CGameClient.Singleton.msgMap.AddMsgConstructer(resType, constructer);
            if (onReturn != null)
            {
                m_MsgCallbacks[(ushort)resType] = res => onReturn(res as T);
            }
            SendMsg(msg);
        }

        private void RemoveMsgHandlers(params GameMsgType[] msgTypes)
        {
            foreach (GameMsgType msgType in msgTypes)
            {
                m_MsgHandlers.Remove((ushort)msgType);
            }
        }

        #region 登录
        public void SendMsgLoginSystemCreateAccount(GameMsg_C2S_CreateAccount msg, Action<GameMsg_S2C_CreateAccountResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_CreateAccountResult, GameMsg_S2C_CreateAccountResult.CreateMsg, onReturn);
        }

        public void SendMsgLoginSystemReqLogin(GameMsg_C2S_Login msg, Action<GameMsg_S2C_LoginResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_LoginResult, GameMsg_S2C_LoginResult.CreateMsg, onReturn);
        }

        public void SendMsgLoginSystemCreateRole(GameMsg_C2S_CreateRole msg, Action<GameMsg_S2C_CreateRoleResult> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_CreateRoleResult, GameMsg_S2C_CreateRoleResult.CreateMsg, onReturn);
        }

        /// <summary>
        /// After a login, the server sends either this (no role yet) or the role's data.
        /// </summary>
        public void RegPushMsgRequireCreateRole(Action<GameMsg_S2C_RequireCreateRole> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_RequireCreateRole, GameMsg_S2C_RequireCreateRole.CreateMsg, onReturn);
        }

        public void RegPushMsgRoleInfo(Action<GameMsg_S2C_RoleInfo> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_RoleInfo, GameMsg_S2C_RoleInfo.CreateMsg, onReturn);
        }

        public void RegPushMsgLoginHeartBeatRequest(Action<GameMsg_HeartBeatRequest> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_HeartBeatRequest, GameMsg_HeartBeatRequest.CreateMsg, onReturn);
        }

        public void SendMsgLoginHeartBeatResponse(GameMsg_HeartBeatResponse msg)
        {
            SendMsg(msg);
        }

        public void RemoveAllLoginRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_HeartBeatRequest, GameMsgType.MSG_S2C_RequireCreateRole, GameMsgType.MSG_S2C_RoleInfo);
        }

        public void SendMsgGetGameServersInfo(Action<GameMsg_S2C_GetGameServersInfoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetGameServersInfo(), GameMsgType.MSG_S2C_GetGameServersInfoRes, GameMsg_S2C_GetGameServersInfoRes.CreateMsg, onReturn);
        }

        public void SendMsgSwitchLine(int line, Action<GameMsg_S2C_SwitchLineRes> onReturn)
        {
            GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
            msg.m_nLine = line;
            SendMsg(msg, GameMsgType.MSG_S2C_SwitchLineRes, GameMsg_S2C_SwitchLineRes.CreateMsg, onReturn);
        }
        #endregion

        #region 防沉迷
        public void AntiAddictionDropNotify(Action<ushort> onNotify)
        {
            SetMsgHandler<GameMsg_S2C_AntiAddictionDropNotify>(GameMsgType.MSG_S2C_AntiAddictionDropNotify, GameMsg_S2C_AntiAddictionDropNotify.CreateMsg,
                onNotify == null ? null : msg => onNotify(msg.m_nErrorCode));
        }
        #endregion

        #region VIP、充值
        public void SendMsgGetVIPLevelUpReward(byte level, Action<GameMsg_S2C_VIPLevelUpRewardResult> onReturn)
        {
            m_VIPProcesser.OnLevelUpRewardReturn = onReturn;
            GameMsg_C2S_GetVIPLevelUpReward msg = new GameMsg_C2S_GetVIPLevelUpReward();
            msg.m_nLevel = level;
            SendMsg(msg);
        }

        public void SendMsgGetVIPDailyReward(Action<GameMsg_S2C_GetVIPDailyRewardResult> onReturn)
        {
            m_VIPProcesser.OnDailyRewardReturn = onReturn;
            SendMsg(new GameMsg_C2S_GetVIPDailyReward());
        }

        public void SendMsgHideVIP(bool hide, Action<GameMsg_S2C_SetHideVIPRes> onReturn)
        {
            m_VIPProcesser.OnSetHideVipReturn = onReturn;
            GameMsg_C2S_SetHideVIP msg = new GameMsg_C2S_SetHideVIP();
            msg.m_bHideVIP = hide;
            SendMsg(msg);
        }

        public void RegPushMsgUpdateVIPInfo(Action<GameMSG_S2C_UpdateVIPInfo> onPush)
        {
            m_VIPProcesser.UpdateVIPInfoHandle = onPush;
        }

        public void RegPushMsgSendVIPGiftReward(Action<GameMsg_S2C_SendVIPGiftReward> onPush)
        {
            m_VIPProcesser.SendVIPGiftRewardHandle = onPush;
        }

        public void RegUpdateChargeRes(Action<GameMsg_S2C_UpdateCharge> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateCharge, GameMsg_S2C_UpdateCharge.CreateMsg, onPush);
        }

        public void RegisterMsg_UpdateActivityCardInfo(Action<GameMsg_S2C_UpdateActivityCardInfo> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateActivityCardInfo, GameMsg_S2C_UpdateActivityCardInfo.CreateMsg, onPush);
        }

        public void RemoveAllVIPPushRegisterMsg()
        {
            m_VIPProcesser.UpdateVIPInfoHandle = null;
            m_VIPProcesser.SendVIPGiftRewardHandle = null;
            RemoveMsgHandlers(GameMsgType.MSG_S2C_UpdateCharge, GameMsgType.MSG_S2C_UpdateActivityCardInfo);
        }

        public void SendMsgGetChargeInfo(Action<GameMsg_S2C_GetChargeInfoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetChargeInfo(), GameMsgType.MSG_S2C_GetChargeInfoRes, GameMsg_S2C_GetChargeInfoRes.CreateMsg, onReturn);
        }

        public void SendMsgCheckCharge(uint chargeID, string deviceID, bool isIOS, Action<GameMsg_S2C_CheckChargeRes> onReturn)
        {
            GameMsg_C2S_CheckCharge msg = new GameMsg_C2S_CheckCharge();
            msg.m_nChargeID = chargeID;
            msg.m_strDeviceID = deviceID;
            msg.m_bIsIOS = isIOS;
            SendMsg(msg, GameMsgType.MSG_S2C_CheckChargeRes, GameMsg_S2C_CheckChargeRes.CreateMsg, onReturn);
        }

        public void SendMsgGetFirstChargeReward(byte rewardType, Action<GameMsg_S2C_GetFirstChargeRewardRes> onReturn)
        {
            GameMsg_C2S_GetFirstChargeReward msg = new GameMsg_C2S_GetFirstChargeReward();
            msg.m_nRewardType = rewardType;
            SendMsg(msg, GameMsgType.MSG_S2C_GetFirstChargeRewardRes, GameMsg_S2C_GetFirstChargeRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActCardReward(byte[] rewardIDs, Action<GameMsg_S2C_GetActCardRewardRes> onReturn)
        {
            GameMsg_C2S_GetActCardReward msg = new GameMsg_C2S_GetActCardReward();
            msg.m_listRewardID = rewardIDs;
            SendMsg(msg, GameMsgType.MSG_S2C_GetActCardRewardRes, GameMsg_S2C_GetActCardRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivityADType(byte type, uint configTime, Action<GameMsg_S2C_GetActivityADTypeRes> onReturn)
        {
            GameMsg_C2S_GetActivityADType msg = new GameMsg_C2S_GetActivityADType();
            msg.m_nType = type;
            msg.m_nConfigTime = configTime;
            SendMsg(msg, GameMsgType.MSG_S2C_GetActivityADTypeRes, GameMsg_S2C_GetActivityADTypeRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivityADReward(uint adID, bool useVIP, uint option, Action<GameMsg_S2C_GetActivityADRewardRes> onReturn)
        {
            GameMsg_C2S_GetActivityADReward msg = new GameMsg_C2S_GetActivityADReward();
            msg.m_nADID = adID;
            msg.m_bUseVIP = useVIP;
            msg.m_nOption = option;
            SendMsg(msg, GameMsgType.MSG_S2C_GetActivityADRewardRes, GameMsg_S2C_GetActivityADRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_PVPEnterTeam(uint roleID, Action<GameMsg_S2C_PVP_EnterTeamRes> onReturn)
        {
            GameMsg_C2S_PVP_EnterTeam msg = new GameMsg_C2S_PVP_EnterTeam();
            msg.m_nRoleID = roleID;
            SendMsg(msg, GameMsgType.MSG_S2C_PVP_EnterTeamRes, GameMsg_S2C_PVP_EnterTeamRes.CreateMsg, onReturn);
        }

        public void SendMsg_PVPLeaveTeam(Action<GameMsg_S2C_PVP_LeaveTeamRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_PVP_LeaveTeam(), GameMsgType.MSG_S2C_PVP_LeaveTeamRes, GameMsg_S2C_PVP_LeaveTeamRes.CreateMsg, onReturn);
        }

        public void SendMsg_PVPStartMatch(List<byte> modes, Action<GameMsg_S2C_PVP_StartMatchRes> onReturn)
        {
            GameMsg_C2S_PVP_StartMatch msg = new GameMsg_C2S_PVP_StartMatch();
            msg.m_listMode.AddRange(modes);
            SendMsg(msg, GameMsgType.MSG_S2C_PVP_StartMatchRes, GameMsg_S2C_PVP_StartMatchRes.CreateMsg, onReturn);
        }

        public void SendMsg_PVPDissRoom(bool force, Action<GameMsg_S2C_PVP_DissRoomRes> onReturn)
        {
            GameMsg_C2S_PVP_DissRoom msg = new GameMsg_C2S_PVP_DissRoom();
            msg.m_bForce = force;
            SendMsg(msg, GameMsgType.MSG_S2C_PVP_DissRoomRes, GameMsg_S2C_PVP_DissRoomRes.CreateMsg, onReturn);
        }

        /// <summary>The casual battle team's pushes: the team as it stands, a match found, the end reward.</summary>
        public void RegMsg_PVPTeam(Action<GameMsg_S2C_PVP_SyncTeamInfo> onSync, Action<GameMsg_S2C_PVP_NotifyMatchSuc> onMatchSuc, Action<GameMsg_S2C_PVP_EndGameReward> onReward)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_PVP_SyncTeamInfo, GameMsg_S2C_PVP_SyncTeamInfo.CreateMsg, onSync);
            SetMsgHandler(GameMsgType.MSG_S2C_PVP_NotifyMatchSuc, GameMsg_S2C_PVP_NotifyMatchSuc.CreateMsg, onMatchSuc);
            SetMsgHandler(GameMsgType.MSG_S2C_PVP_EndGameReward, GameMsg_S2C_PVP_EndGameReward.CreateMsg, onReward);
        }

        public void RegMsg_SynActivityMystic(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_SynActivityMystic, GameMsg_S2C_SynActivityMystic.CreateMsg, onPush);
        }

        public void RemoveMysticRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_SynActivityMystic);
        }

        public void SendMsg_GetActivityMystic(Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(new GameMsg_C2S_GetActivityMystic(), GameMsgType.MSG_S2C_GetActivityMysticRes, GameMsg_S2C_GetActivityMysticRes.CreateMsg, onReturn);
        }

        public void SendMsg_ActivityMysticBuy(byte id, Action<object> onReturn)
        {
            GameMsg_C2S_ActivityMysticBuy msg = new GameMsg_C2S_ActivityMysticBuy();
            msg.m_nID = id;
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_ActivityMysticBuyRes, GameMsg_S2C_ActivityMysticBuyRes.CreateMsg, onReturn);
        }

        public void GetFacebookShareRewardRes(Action<GameMsg_S2C_GetFacebookShareRewardRes> onReturn)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_GetFacebookShareRewardRes, GameMsg_S2C_GetFacebookShareRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_Activity_GetFacebookShareReward(Action<GameMsg_S2C_GetFacebookShareRewardRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetFacebookShareReward(), GameMsgType.MSG_S2C_GetFacebookShareRewardRes, GameMsg_S2C_GetFacebookShareRewardRes.CreateMsg, onReturn);
        }
        #endregion

        #region 舞团、家族、星光剧场
        public void SendMsgDanceGroupApply(GameMsg_C2S_DanceGroup_Apply msg, DanceGroup_ApplyRes onReturn)
        {
            m_DanceGroupProcesser.applyRes = onReturn;
            SendMsg(msg);
        }

        public void RegPushMsgDanceGroup(PushDanceGroup_SyncInfo onSync)
        {
            m_DanceGroupProcesser.pushDanceGroup_SyncInfo = onSync;
        }

        public void RegPushMsgDanceGroupApply(Action<GameMsg_S2C_DanceGroup_NotifyApply> onApply, Action<GameMsg_S2C_DanceGroup_NotifyCancelApply> onCancelApply)
        {
            m_DanceGroupProcesser.notifyApply = onApply;
            m_DanceGroupProcesser.notifyCancelApply = onCancelApply;
        }

        public void SendMsgGod_BuySacrificeCount(GameMsg_C2S_God_BuySacrificeCount msg, Action<GameMsg_S2C_God_BuySacrificeCountRes> onReturn)
        {
            m_DanceGroupProcesser.buySacrificeCountRes = onReturn;
            SendMsg(msg);
        }

        public void SendMsgGod_GetPrayInfo(GameMsg_C2S_God_GetPrayInfo msg, Action<GameMsg_S2C_God_GetPrayInfoRes> onReturn)
        {
            m_DanceGroupProcesser.getPrayInfoRes = onReturn;
            SendMsg(msg);
        }

        public void SendMsgGod_Pray(GameMsg_C2S_God_Pray msg, Action<GameMsg_S2C_God_PrayRes> onReturn)
        {
            m_DanceGroupProcesser.godPrayRes = onReturn;
            SendMsg(msg);
        }

        public void SendMsgGetFamilyMemberSuggestionList(Action<GameMsg_S2C_GetFamilyMemberSuggestionListRes> onReturn)
        {
            m_FamilyProcesser.onGetFamilyMemberSuggestionListRes = onReturn;
            SendMsg(new GameMsg_C2S_GetFamilyMemberSuggestionList());
        }

        public void SendMsgGetFamilyInfo(uint roleID, Action<GameMsg_S2C_GetFamilyInfoRes> onReturn)
        {
            m_FamilyProcesser.onGetFamilyInfoRes = onReturn;
            GameMsg_C2S_GetFamilyInfo msg = new GameMsg_C2S_GetFamilyInfo();
            msg.m_nRoleID = roleID;
            SendMsg(msg);
        }

        public void SendMsgUpdateFamilyMemberRemark(uint roleID, string remark, Action<GameMsg_S2C_UpdateFamilyMemberRemarkRes> onReturn)
        {
            m_FamilyProcesser.onUpdateFamilyMemberRemarkRes = onReturn;
            GameMsg_C2S_UpdateFamilyMemberRemark msg = new GameMsg_C2S_UpdateFamilyMemberRemark();
            msg.m_nRoleID = roleID;
            msg.m_strRemark = remark;
            SendMsg(msg);
        }

        public void SendMsgSendFamilyMemberKinshipGift(uint roleID, long itemSingleID, byte count, Action<GameMsg_S2C_SendFamilyMemberKinshipGiftRes> onReturn)
        {
            m_FamilyProcesser.onSendFamilyMemberrKinshipGiftRes = onReturn;
            GameMsg_C2S_SendFamilyMemberKinshipGift msg = new GameMsg_C2S_SendFamilyMemberKinshipGift();
            msg.m_nRoleID = roleID;
            msg.m_nItemSingleID = itemSingleID;
            msg.m_nCount = count;
            SendMsg(msg);
        }

        public void SendMsgSendFamilyMemberExchangeGift(uint roleID, uint exchangeID, bool buy, Action<GameMsg_S2C_SendFamilyMemberExchangeGiftRes> onReturn)
        {
            m_FamilyProcesser.onSendFamilyMemberrExchangeGiftRes = onReturn;
            GameMsg_C2S_SendFamilyMemberExchangeGift msg = new GameMsg_C2S_SendFamilyMemberExchangeGift();
            msg.m_nRoleID = roleID;
            msg.m_nExchangeID = exchangeID;
            msg.m_bBuy = buy;
            SendMsg(msg);
        }

        public void SendMsgFamilyApplication(uint roleID, Action<GameMsg_S2C_FamilyApplicationRes> onReturn)
        {
            m_FamilyProcesser.onFamilyApplicationRes = onReturn;
            GameMsg_C2S_FamilyApplication msg = new GameMsg_C2S_FamilyApplication();
            msg.m_nRoleID = roleID;
            SendMsg(msg);
        }

        public void RegPushMsgRecvFamilyApplication(Action<GameMsg_S2C_RecvFamilyApplication> onPush)
        {
            m_FamilyProcesser.notifyRecvFamilyApplication = onPush;
        }

        public void SendMsgProcessFamilyApplication(uint roleID, bool accept, Action<GameMsg_S2C_ProcessFamilyApplicationRes> onReturn)
        {
            m_FamilyProcesser.onProcessFamilyApplicationRes = onReturn;
            GameMsg_C2S_ProcessFamilyApplication msg = new GameMsg_C2S_ProcessFamilyApplication();
            msg.m_nRoleID = roleID;
            msg.m_bAccept = accept;
            SendMsg(msg);
        }

        public void SendMsgDeleteFamilyMember(uint roleID, Action<GameMsg_S2C_DeleteFamilyMemberRes> onReturn)
        {
            m_FamilyProcesser.onDeleteFamilyMemberRes = onReturn;
            GameMsg_C2S_DeleteFamilyMember msg = new GameMsg_C2S_DeleteFamilyMember();
            msg.m_nRoleID = roleID;
            SendMsg(msg);
        }

        public void SendMsgGetFamilyHeadFrame(uint itemID, Action<GameMsg_S2C_GetFamilyHeadFrameRes> onReturn)
        {
            m_FamilyProcesser.onGetFamilyHeadFrameRes = onReturn;
            GameMsg_C2S_GetFamilyHeadFrame msg = new GameMsg_C2S_GetFamilyHeadFrame();
            msg.m_nItemID = itemID;
            SendMsg(msg);
        }

        public void SendMsg_Perform_GetMusicInfo(short albumID, Action<GameMsg_S2C_Perform_GetMusicInfoRes> onReturn)
        {
            m_StarlightTheatreProcesser.GetMusicInfoResHandler = onReturn;
            GameMsg_C2S_Perform_GetMusicInfo msg = new GameMsg_C2S_Perform_GetMusicInfo();
            msg.m_nAlbumID = albumID;
            SendMsg(msg);
        }

        public void SendMsg_Perform_GetAlbumInfo(Action<GameMsg_S2C_Perform_GetAlbumInfoRes> onReturn)
        {
            m_StarlightTheatreProcesser.GetAlbumInfoResHandler = onReturn;
            SendMsg(new GameMsg_C2S_Perform_GetAlbumInfo());
        }

        public void SendMsg_Perform_GetAlbumReward(short albumID, byte index, Action<GameMsg_S2C_Perform_GetAlbumRewardRes> onReturn)
        {
            m_StarlightTheatreProcesser.GetAlbumRewardResHandler = onReturn;
            GameMsg_C2S_Perform_GetAlbumReward msg = new GameMsg_C2S_Perform_GetAlbumReward();
            msg.m_nAlbumID = albumID;
            msg.m_nIndex = index;
            SendMsg(msg);
        }

        public void SendMsg_Perform_StartMusic(short albumID, uint orderID, List<uint> assistRoleIDs, Action<GameMsg_S2C_Perform_StartMusicRes> onReturn)
        {
            m_StarlightTheatreProcesser.StartMusicResHandler = onReturn;
            GameMsg_C2S_Perform_StartMusic msg = new GameMsg_C2S_Perform_StartMusic();
            msg.m_nAlbumID = albumID;
            msg.m_nOrderID = orderID;
            msg.m_listAssistRoleID.AddRange(assistRoleIDs);
            SendMsg(msg);
        }
        #endregion

        #region 情侣
        public void SendMsg_Couple_RequestSingleList(Action<GameMSG_S2C_RequestSingleListResult> onReturn)
        {
            m_CoupleProcesser.OnRequestSingleListReturn = onReturn;
            SendMsg(new GameMsg_C2S_RequestSingleList());
        }

        public void SendMsg_Couple_CoupleSeparateRequest(uint coupleID, Action<GameMsg_S2C_CoupleSeparateRequestSuc> onSuccess, Action<GameMsg_S2C_CoupleSeparateRequestFail> onFail)
        {
            m_CoupleProcesser.OnCoupleSeparateRequestSuccess = onSuccess;
            m_CoupleProcesser.OnCoupleSeparateRequestFail = onFail;
            GameMsg_C2S_CoupleSeparateRequest msg = new GameMsg_C2S_CoupleSeparateRequest();
            msg.m_nCoupleID = coupleID;
            SendMsg(msg);
        }

        public void SendMsg_Couple_ChangeLoveDeclaration(uint dbIndexID, string declaration)
        {
            GameMsg_C2S_ChangeLoveDeclaration msg = new GameMsg_C2S_ChangeLoveDeclaration();
            msg.m_nDBIndexID = dbIndexID;
            msg.m_strLoveDeclaration = declaration;
            SendMsg(msg);
        }

        public void RegPushMsgCoupleAction(Action<GameMsg_S2C_CoupleAction_Sync> onSync, Action<GameMsg_S2C_CoupleAction_Remove> onRemove)
        {
            m_CoupleProcesser.OnSyncCoupleAction = onSync;
            m_CoupleProcesser.OnRemoveCoupleAction = onRemove;
        }

        public void SendMsgCoupleActionChangeState(uint actionID, bool used, Action<GameMsg_S2C_CoupleAction_ChangeStateRes> onReturn)
        {
            m_CoupleProcesser.OnChangeCoupleActionState = onReturn;
            GameMsg_C2S_CoupleAction_ChangeState msg = new GameMsg_C2S_CoupleAction_ChangeState();
            msg.m_nID = actionID;
            msg.m_bUsed = used;
            SendMsg(msg);
        }

        public void RegPushMsgRing(Action<GameMsg_S2C_Ring_SyncInfo> onSync, Action<GameMsg_S2C_Ring_NotifyStarChange> onStarChange, Action<GameMsg_S2C_Ring_NotifyEquipEffect> onEquipEffect, Action<GameMsg_S2C_SyncUsedRing> onUsedRing)
        {
            m_CoupleProcesser.OnRegistRingSyncInfo = onSync;
            m_CoupleProcesser.OnRingNotifyStarChange = onStarChange;
            m_CoupleProcesser.OnRingNotifyEquipEffect = onEquipEffect;
            m_CoupleProcesser.OnPushUsedRing = onUsedRing;
        }

        public void SendMsgRingEquip(uint indexID, Action<GameMsg_S2C_Ring_EquipRes> onReturn)
        {
            m_CoupleProcesser.OnRingEquipRes = onReturn;
            GameMsg_C2S_Ring_Equip msg = new GameMsg_C2S_Ring_Equip();
            msg.m_nIndexID = indexID;
            SendMsg(msg);
        }

        public void SendMsgRingEquipEffect(uint effectID, Action<GameMsg_S2C_Ring_EquipEffectRes> onReturn)
        {
            m_CoupleProcesser.OnRingEquipEffectRes = onReturn;
            GameMsg_C2S_Ring_EquipEffect msg = new GameMsg_C2S_Ring_EquipEffect();
            msg.m_nEffectID = effectID;
            SendMsg(msg);
        }

        public void SendMsgRingLevelUp(uint indexID, Action<GameMsg_S2C_Ring_LevelUpRes> onReturn)
        {
            m_CoupleProcesser.OnRingLevelUpRes = onReturn;
            GameMsg_C2S_Ring_LevelUp msg = new GameMsg_C2S_Ring_LevelUp();
            msg.m_nIndexID = indexID;
            SendMsg(msg);
        }

        public void SendMsg_Couple_SendCoupleRequest(uint targetID, byte style, string content, Action<GameMSG_S2C_SendCoupleRequestSuc> onSuccess, Action<GameMsg_S2C_SendCoupleRequestFail> onFail)
        {
            m_CoupleProcesser.OnSendCoupleRequestSuccess = onSuccess;
            m_CoupleProcesser.OnSendCoupleRequestFail = onFail;
            GameMsg_C2S_SendCoupleRequest msg = new GameMsg_C2S_SendCoupleRequest();
            msg.m_nTargetID = targetID;
            msg.m_nStyle = style;
            msg.m_strContent = content;
            SendMsg(msg);
        }

        public void RegPushMsgCouple(Action<GameMSG_S2C_GetCoupleInfoResult> onInfo, Action<GameMSG_S2C_PushCoupleInfo> onPush, Action<GameMsg_S2C_ReceiveCoupleRequest> onRequest, Action<GameMSG_S2C_UpdateCoupleIntimacy> onIntimacy)
        {
            m_CoupleProcesser.OnCoupleInfoReturn = onInfo;
            m_CoupleProcesser.OnPushCoupleInfo = onPush;
            m_CoupleProcesser.OnReceiveCoupleRequest = onRequest;
            m_CoupleProcesser.OnUpdateIntimacy = onIntimacy;
        }

        public void RegPushMsgMarriage(Action<GameMsg_S2C_NotifyCreateWeddingRoom> onWeddingRoom, Action<GameMsg_S2C_NotifyDivorced> onDivorced)
        {
            m_CoupleProcesser.OnNotifyCreateWeddingRoom = onWeddingRoom;
            m_CoupleProcesser.OnNotifyDivorced = onDivorced;
        }

        public void SendMsgApplyForDivorce(Action<GameMsg_S2C_ApplyForDivorceRes> onReturn)
        {
            m_CoupleProcesser.OnApplyForDivorcesRes = onReturn;
            SendMsg(new GameMsg_C2S_ApplyForDivorce());
        }

        public void SendCoupleHide(bool hide, Action<GameMsg_S2C_CoupleHideRes> onReturn)
        {
            m_CoupleProcesser.OnCoupleHideRes = onReturn;
            GameMsg_C2S_CoupleHide msg = new GameMsg_C2S_CoupleHide();
            msg.m_bHide = hide;
            SendMsg(msg);
        }

        public void SendMsgWaterMarryTree(uint count, Action<GameMsg_S2C_WaterMarryTreeRes> onReturn)
        {
            m_CoupleProcesser.OnWaterMarryTreeRes = onReturn;
            GameMsg_C2S_WaterMarryTree msg = new GameMsg_C2S_WaterMarryTree();
            msg.m_nCount = count;
            SendMsg(msg);
        }

        public void RegPushMsgCoupleDiary(Action<GameMsg_S2C_CoupleDiary_SynInfo> onSync)
        {
            m_CoupleProcesser.OnCoupleDiarySynInfo = onSync;
        }

        public void SendMsgCoupleDiaryCheckIn(Action<GameMsg_S2C_CoupleDiary_CheckInRes> onReturn)
        {
            m_CoupleProcesser.OnCoupleDiaryCheckInRes = onReturn;
            SendMsg(new GameMsg_C2S_CoupleDiary_CheckIn());
        }

        public void SendMsgCoupleDiaryPublish(Action<GameMsg_S2C_CoupleDiary_PublishRes> onReturn)
        {
            m_CoupleProcesser.OnCoupleDiaryPublishRes = onReturn;
            SendMsg(new GameMsg_C2S_CoupleDiary_Publish());
        }

        public void SendMsgCoupleDiaryGetContent(uint coupleID, uint page, Action<GameMsg_S2C_CoupleDiary_GetContentRes> onReturn)
        {
            GameMsg_C2S_CoupleDiary_GetContent msg = new GameMsg_C2S_CoupleDiary_GetContent();
            msg.m_nCoupleID = coupleID;
            msg.m_nPage = page;
            SendMsg(msg, GameMsgType.MSG_S2C_CoupleDiary_GetContentRes, GameMsg_S2C_CoupleDiary_GetContentRes.CreateMsg, onReturn);
        }

        public void SendMsgCoupleDiaryPost(string content, Action<GameMsg_S2C_CoupleDiary_PostRes> onReturn)
        {
            GameMsg_C2S_CoupleDiary_Post msg = new GameMsg_C2S_CoupleDiary_Post();
            msg.m_strContent = content;
            SendMsg(msg, GameMsgType.MSG_S2C_CoupleDiary_PostRes, GameMsg_S2C_CoupleDiary_PostRes.CreateMsg, onReturn);
        }

        public void RegPushMsgMeet(Action<GameMsg_S2C_Meet_Sync> onSync)
        {
            m_CoupleProcesser.OnMeetInfoSync = onSync;
        }
        #endregion

        #region 聊天
        public void RegPushMsgChat(Action<GameMsg_S2C_Chat> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_Chat, GameMsg_S2C_Chat.CreateMsg, onPush);
        }

        public void RemoveChatRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_Chat);
        }

        public void SendMsgChat(GameMsg_C2S_Chat msg, Action<GameMsg_S2C_ChatRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ChatRes, GameMsg_S2C_ChatRes.CreateMsg, onReturn);
        }

        public void SendMsgBuySymbol(uint groupID, Action<GameMsg_S2C_BuySymbolRes> onReturn)
        {
            GameMsg_C2S_BuySymbol msg = new GameMsg_C2S_BuySymbol();
            msg.m_nGroupID = groupID;
            SendMsg(msg, GameMsgType.MSG_S2C_BuySymbolRes, GameMsg_S2C_BuySymbolRes.CreateMsg, onReturn);
        }

        public void SendMsgGetSymbol(Action<GameMsg_S2C_GetSymbolRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetSymbol(), GameMsgType.MSG_S2C_GetSymbolRes, GameMsg_S2C_GetSymbolRes.CreateMsg, onReturn);
        }

        public void SendMsgGetReportInfo(Action<GameMsg_S2C_GetReportInfoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetReportInfo(), GameMsgType.MSG_S2C_GetReportInfoRes, GameMsg_S2C_GetReportInfoRes.CreateMsg, onReturn);
        }
        #endregion

        #region 房间邀请
        public void SendMsgGetInviteeList(byte type, Action<GameMsg_S2C_GetInviteeListRes> onReturn)
        {
            GameMsg_C2S_GetInviteeList msg = new GameMsg_C2S_GetInviteeList();
            msg.m_nType = type;
            SendMsg(msg, GameMsgType.MSG_S2C_GetInviteeListRes, GameMsg_S2C_GetInviteeListRes.CreateMsg, onReturn);
        }

        public void SendMsgInvitePlayer(List<uint> roleIDs, byte type)
        {
            GameMsg_C2S_InvitePlayer msg = new GameMsg_C2S_InvitePlayer();
            msg.m_nType = type;
            msg.m_listRoleID.AddRange(roleIDs);
            SendMsg(msg);
        }
        #endregion

        #region 好友
        public void RegPushMsgSyncFriendList(Action<GameMsg_S2C_SyncFriendList> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_SyncFriendList, GameMsg_S2C_SyncFriendList.CreateMsg, onPush);
        }

        public void RegPushMsgReceiveFriendApply(Action<GameMsg_S2C_ReceiveFriendApply> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_ReceiveFriendApply, GameMsg_S2C_ReceiveFriendApply.CreateMsg, onPush);
        }

        public void RemoveFriendRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_SyncFriendList, GameMsgType.MSG_S2C_ReceiveFriendApply);
        }

        public void SendMsgFriendApply(List<uint> roleIDs, Action<GameMsg_S2C_FriendApplyRes> onReturn)
        {
            GameMsg_C2S_FriendApply msg = new GameMsg_C2S_FriendApply();
            msg.m_listRoleID.AddRange(roleIDs);
            SendMsg(msg, GameMsgType.MSG_S2C_FriendApplyRes, GameMsg_S2C_FriendApplyRes.CreateMsg, onReturn);
        }

        /// <summary>
        /// The server answers an accepted request with either the success or the failure message.
        /// </summary>
        public void SendMsgAcceptApplication(uint roleID, Action<GameMsg_S2C_AcceptApplicationSuc> onSuccess, Action<GameMsg_S2C_AcceptApplicationFail> onFail)
        {
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_AcceptApplicationSuc, GameMsg_S2C_AcceptApplicationSuc.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_AcceptApplicationFail, GameMsg_S2C_AcceptApplicationFail.CreateMsg);
            m_MsgCallbacks[(ushort)GameMsgType.MSG_S2C_AcceptApplicationSuc] = res =>
            {
                m_MsgCallbacks.Remove((ushort)GameMsgType.MSG_S2C_AcceptApplicationFail);
                if (onSuccess != null)
                    onSuccess(res as GameMsg_S2C_AcceptApplicationSuc);
            };
            m_MsgCallbacks[(ushort)GameMsgType.MSG_S2C_AcceptApplicationFail] = res =>
            {
                m_MsgCallbacks.Remove((ushort)GameMsgType.MSG_S2C_AcceptApplicationSuc);
                if (onFail != null)
                    onFail(res as GameMsg_S2C_AcceptApplicationFail);
            };
            GameMsg_C2S_AcceptApplication msg = new GameMsg_C2S_AcceptApplication();
            msg.m_nRoleID = roleID;
            SendMsg(msg);
        }

        public void SendMsgRefuseApplication(uint roleID, Action<GameMsg_S2C_RefuseApplicaion> onReturn)
        {
            GameMsg_C2S_RefuseApplication msg = new GameMsg_C2S_RefuseApplication();
            msg.m_nRoleID = roleID;
            SendMsg(msg, GameMsgType.MSG_S2C_RefuseApplicaion, GameMsg_S2C_RefuseApplicaion.CreateMsg, onReturn);
        }

        public void SendMsgFindPlayer(GameMsg_C2S_FindPlayer msg, Action<GameMsg_S2C_FindPlayerRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_FindPlayerRes, GameMsg_S2C_FindPlayerRes.CreateMsg, onReturn);
        }

        public void SendMsgGetRecommendFriends(bool refresh, CFindRecommondCondition condition, Action<GameMsg_S2C_GetRecommendFriendsResult> onReturn)
        {
            GameMsg_C2S_GetRecommendFriends msg = new GameMsg_C2S_GetRecommendFriends();
            msg.m_bRefresh = refresh;
            msg.m_Condition = condition ?? new CFindRecommondCondition();
            SendMsg(msg, GameMsgType.MSG_S2C_GetRecommendFriendsResult, GameMsg_S2C_GetRecommendFriendsResult.CreateMsg, onReturn);
        }

        public void SendMsgDeleteFriend(List<uint> roleIDs, Action<GameMsg_S2C_DeleteFriendRes> onReturn)
        {
            GameMsg_C2S_DeleteFriend msg = new GameMsg_C2S_DeleteFriend();
            msg.m_listRoleID.AddRange(roleIDs);
            SendMsg(msg, GameMsgType.MSG_S2C_DeleteFriendRes, GameMsg_S2C_DeleteFriendRes.CreateMsg, onReturn);
        }

        public void SendMsgRemoveBlackList(uint roleID, Action<GameMsg_S2C_RemoveBlackListRes> onReturn)
        {
            GameMsg_C2S_RemoveBlackList msg = new GameMsg_C2S_RemoveBlackList();
            msg.m_nRoleID = roleID;
            SendMsg(msg, GameMsgType.MSG_S2C_RemoveBlackListRes, GameMsg_S2C_RemoveBlackListRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeFriendComment(uint friendID, string comment, Action<GameMsg_S2C_ChangeFriendCommentRes> onReturn)
        {
            GameMsg_C2S_ChangeFriendComment msg = new GameMsg_C2S_ChangeFriendComment();
            msg.m_nFriendID = friendID;
            msg.m_strComment = comment;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeFriendCommentRes, GameMsg_S2C_ChangeFriendCommentRes.CreateMsg, onReturn);
        }
        #endregion

        #region 其他玩家
        public void SendMsgGetOtherPlayerInfo(uint roleID, Action<GameMsg_S2C_GetOtherPlayerInfoRes> onReturn)
        {
            GameMsg_C2S_GetOtherPlayerInfo msg = new GameMsg_C2S_GetOtherPlayerInfo();
            msg.m_nRoleID = roleID;
            SendMsg(msg, GameMsgType.MSG_S2C_GetOtherPlayerInfoRes, GameMsg_S2C_GetOtherPlayerInfoRes.CreateMsg, onReturn);
        }

        public void SendMsgGetPopularityRank(Action<GameMsg_S2C_GetPopularityRankRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetPopularityRank(), GameMsgType.MSG_S2C_GetPopularityRankRes, GameMsg_S2C_GetPopularityRankRes.CreateMsg, onReturn);
        }
        #endregion

        #region 礼物
        public void RegPushMsgPresentInfo(Action<GameMSG_S2C_PushPresentInfo> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_PushPresentInfo, GameMSG_S2C_PushPresentInfo.CreateMsg, onPush);
        }

        public void RemovePresentRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_PushPresentInfo);
        }
        #endregion

        #region 衣柜
        public void RegPushMsgSyncClothGroup(Action<GameMsg_S2C_SyncClothGroup> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_SyncClothGroup, GameMsg_S2C_SyncClothGroup.CreateMsg, onPush);
        }

        public void RemoveClothGroupRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_SyncClothGroup);
        }

        public void SendMsgUpdateClothGroup(byte groupID, Dictionary<byte, long> cloths, Action<GameMsg_S2C_UpdateClothGroupRes> onReturn)
        {
            GameMsg_C2S_UpdateClothGroup msg = new GameMsg_C2S_UpdateClothGroup();
            msg.m_nGroupID = groupID;
            msg.m_mapCloths = cloths;
            SendMsg(msg, GameMsgType.MSG_S2C_UpdateClothGroupRes, GameMsg_S2C_UpdateClothGroupRes.CreateMsg, onReturn);
        }

        public void SendMsgSelectClothGroup(byte groupID, Action<GameMsg_S2C_SelectClothGroupRes> onReturn)
        {
            GameMsg_C2S_SelectClothGroup msg = new GameMsg_C2S_SelectClothGroup();
            msg.m_nGroupID = groupID;
            SendMsg(msg, GameMsgType.MSG_S2C_SelectClothGroupRes, GameMsg_S2C_SelectClothGroupRes.CreateMsg, onReturn);
        }

        public void SendMsgUnlockClothGroup(byte groupID, Action<GameMsg_S2C_UnlockClothGroupRes> onReturn)
        {
            GameMsg_C2S_UnlockClothGroup msg = new GameMsg_C2S_UnlockClothGroup();
            msg.m_nGroupID = groupID;
            SendMsg(msg, GameMsgType.MSG_S2C_UnlockClothGroupRes, GameMsg_S2C_UnlockClothGroupRes.CreateMsg, onReturn);
        }

        public void SendMsgRenameClothGroup(byte groupID, string name, Action<GameMsg_S2C_RenameClothGroupRes> onReturn)
        {
            GameMsg_C2S_RenameClothGroup msg = new GameMsg_C2S_RenameClothGroup();
            msg.m_nGroupID = groupID;
            msg.m_strName = name;
            SendMsg(msg, GameMsgType.MSG_S2C_RenameClothGroupRes, GameMsg_S2C_RenameClothGroupRes.CreateMsg, onReturn);
        }
        #endregion

        #region 道具
        public void RegPushMsg_Item_Sync(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_Sync, GameMsg_S2C_Item_Sync.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_OpenGiftRes(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_OpenGiftRes, GameMsg_S2C_Item_OpenGiftRes.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_Update(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_Update, GameMsg_S2C_Item_Update.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_SyncFinishHandBook(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_SyncFinishHandbook, GameMsg_S2C_Item_SyncFinishHandbook.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_SyncDecomposeCode(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_SyncDecomposeCode, MSG_S2C_Item_SyncDecomposeCode.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_SyncGiftOpenLimit(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_SyncGiftOpenLimit, GameMsg_S2C_Item_SyncGiftOpenLimit.CreateMsg, onPush);
        }

        public void RegPushMsg_Item_AutoExChangeItemRes(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Item_AutoExChangeItemRes, GameMsg_S2C_Item_AutoExChangeItemRes.CreateMsg, onPush);
        }

        public void SendMsg_Item_ExChange(GameMsg_C2S_Item_Exchange msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_ExchangeRes, GameMsg_S2C_Item_ExchangeRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_GetFinishHandbookReward(GameMsg_C2S_Item_GetFinishHandbookReward msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_GetFinishHandbookRewardRes, GameMsg_S2C_Item_GetFinishHandbookRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_GetHandBookAdditional(GameMsg_C2S_Item_GetHandBookAdditional msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_GetHandBookAdditionalRes, GameMsg_S2C_Item_GetHandBookAdditionalRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_GetHandBookActivityReward(GameMsg_C2S_Item_GetHandBookActivityReward msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_GetHandBookActivityRewardRes, GameMsg_S2C_Item_GetHandBookActivityRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_HandBookMallExchange(GameMsg_C2S_Item_HandBookMallExchange msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_HandBookMallExchangeRes, GameMsg_S2C_Item_HandBookMallExchangeRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_Use(GameMsg_C2S_Item_Use msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_UseRes, GameMsg_S2C_Item_UseRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_Decompose(GameMsg_C2S_Item_Decompose msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_DecomposeRes, GameMsg_S2C_Item_DecomposeRes.CreateMsg, onReturn);
        }

        public void SendMsg_Item_DecomposeCode(MSG_C2S_Item_DecomposeCode msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Item_DecomposeCodeRes, MSG_S2C_Item_DecomposeCodeRes.CreateMsg, onReturn);
        }
        #endregion

        #region 商城、邮件
        public void RegPushMsg_Mall_Sync(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Mall_Sync, GameMsg_S2C_Mall_Sync.CreateMsg, onPush);
        }

        public void SendMsg_Mall_Buy(GameMsg_C2S_Mall_Buy msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mall_BuyRes, GameMsg_S2C_Mall_BuyRes.CreateMsg, onReturn);
        }

        public void SendMsg_Mall_Send(GameMsg_C2S_Mall_Send msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mall_SendRes, GameMsg_S2C_Mall_SendRes.CreateMsg, onReturn);
        }

        public void RegPushMsg_Mail_Sync(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Mail_Sync, GameMsg_S2C_Mail_Sync.CreateMsg, onPush);
        }

        public void RegPushMsg_Mail_Receive(Action<object> onPush)
        {
            SetMsgHandler<GameMsgBase>(GameMsgType.MSG_S2C_Mail_Receive, GameMsg_S2C_Mail_Receive.CreateMsg, onPush);
        }

        public void RemoveAllMailRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_Mail_Sync, GameMsgType.MSG_S2C_Mail_Receive);
        }

        public void SendMsg_Mail_Read(GameMsg_C2S_Mail_Read msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mail_ReadRes, GameMsg_S2C_Mail_ReadRes.CreateMsg, onReturn);
        }

        public void SendMsg_Mail_GetItem(GameMsg_C2S_Mail_GetItem msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mail_GetItemRes, GameMsg_S2C_Mail_GetItemRes.CreateMsg, onReturn);
        }

        public void SendMsg_Mail_GetAllItems(GameMsg_C2S_Mail_GetAllItems msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mail_GetAllItemsRes, GameMsg_S2C_Mail_GetAllItemsRes.CreateMsg, onReturn);
        }

        public void SendMsg_Mail_Delete(GameMsg_C2S_Mail_Delete msg, Action<object> onReturn)
        {
            SendMsg<GameMsgBase>(msg, GameMsgType.MSG_S2C_Mail_DeleteRes, GameMsg_S2C_Mail_DeleteRes.CreateMsg, onReturn);
        }
        #endregion

        #region 宝宝
        public void RegMsg_GetBabiesInfo(Action<GameMsg_S2C_GetBabyRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_GetBabyRes, GameMsg_S2C_GetBabyRes.CreateMsg, onPush);
        }

        public void RegMsg_BabyIntimacyRes(Action<GameMsg_S2C_BabyIntimacyRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_BabyIntimacyRes, GameMsg_S2C_BabyIntimacyRes.CreateMsg, onPush);
        }

        public void RegMsg_UpdateBabyRes(Action<GameMsg_S2C_UpdateBabyRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateBabyRes, GameMsg_S2C_UpdateBabyRes.CreateMsg, onPush);
        }

        public void RegMsg_BabyDeleteRes(Action<GameMsg_S2C_BabyDeleteRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_BabyDeleteRes, GameMsg_S2C_BabyDeleteRes.CreateMsg, onPush);
        }

        public void RegMsg_GetBabyBagRes(Action<GameMsg_S2C_GetBabyBagRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_GetBabyBagRes, GameMsg_S2C_GetBabyBagRes.CreateMsg, onPush);
        }

        public void RegMsg_UpdateBabyBag(Action<GameMsg_S2C_UpdateBabyBag> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateBabyBag, GameMsg_S2C_UpdateBabyBag.CreateMsg, onPush);
        }

        public void RegMsg_UpdateBabyClothRes(Action<GameMsg_S2C_UpdateBabyClothRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateBabyClothRes, GameMsg_S2C_UpdateBabyClothRes.CreateMsg, onPush);
        }

        public void RegMsg_BabyTravelRes(Action<GameMsg_S2C_BabyTravelRes> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_BabyTravelRes, GameMsg_S2C_BabyTravelRes.CreateMsg, onPush);
        }

        public void RegMsg_UpdateAlbum(Action<GameMsg_S2C_UpdateBabyTravelPhoto> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateBabyTravelPhoto, GameMsg_S2C_UpdateBabyTravelPhoto.CreateMsg, onPush);
        }

        public void RegMsg_UpdateBabyHandbook(Action<GameMsg_S2C_UpdateBabyHandbook> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateBabyHandbook, GameMsg_S2C_UpdateBabyHandbook.CreateMsg, onPush);
        }

        public void RegMsg_NotifyBabyForget(Action<GameMsg_S2C_NotifyBabyForget> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_NotifyBabyForget, GameMsg_S2C_NotifyBabyForget.CreateMsg, onPush);
        }

        public void SendMsg_GetBaby(Action<GameMsg_S2C_GetBabyRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetBaby(), GameMsgType.MSG_S2C_GetBabyRes, GameMsg_S2C_GetBabyRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyBreed(Action<GameMsg_S2C_BabyBreedRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_BabyBreed(), GameMsgType.MSG_S2C_BabyBreedRes, GameMsg_S2C_BabyBreedRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyBreedSpeed(uint babyID, Action<GameMsg_S2C_BabyBreedSpeedRes> onReturn)
        {
            GameMsg_C2S_BabyBreedSpeed msg = new GameMsg_C2S_BabyBreedSpeed();
            msg.m_nBabyID = babyID;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyBreedSpeedRes, GameMsg_S2C_BabyBreedSpeedRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyBreedSex(uint babyID, uint itemID, byte count, Action<GameMsg_S2C_BabyBreedSexRes> onReturn)
        {
            GameMsg_C2S_BabyBreedSex msg = new GameMsg_C2S_BabyBreedSex();
            msg.m_nBabyID = babyID;
            msg.m_nItemID = itemID;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyBreedSexRes, GameMsg_S2C_BabyBreedSexRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyBorn(uint babyID, Action<GameMsg_S2C_BabyBornRes> onReturn)
        {
            GameMsg_C2S_BabyBorn msg = new GameMsg_C2S_BabyBorn();
            msg.m_nBabyID = babyID;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyBornRes, GameMsg_S2C_BabyBornRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyForget(uint babyID, bool forget, Action<GameMsg_S2C_BabyForgetRes> onReturn)
        {
            GameMsg_C2S_BabyForget msg = new GameMsg_C2S_BabyForget();
            msg.m_nBabyID = babyID;
            msg.m_bForget = forget;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyForgetRes, GameMsg_S2C_BabyForgetRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyForgetConfirm(uint babyID, bool forget, Action<GameMsg_S2C_BabyForgetConfirmRes> onReturn)
        {
            GameMsg_C2S_BabyForgetConfirm msg = new GameMsg_C2S_BabyForgetConfirm();
            msg.m_nBabyID = babyID;
            msg.m_bForget = forget;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyForgetConfirmRes, GameMsg_S2C_BabyForgetConfirmRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyChangeName(uint babyID, string name, Action<GameMsg_S2C_BabyChangeNameRes> onReturn)
        {
            GameMsg_C2S_BabyChangeName msg = new GameMsg_C2S_BabyChangeName();
            msg.m_nBabyID = babyID;
            msg.m_strName = name;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyChangeNameRes, GameMsg_S2C_BabyChangeNameRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyCarry(uint babyID, bool carry, Action<GameMsg_S2C_BabyCarryRes> onReturn)
        {
            GameMsg_C2S_BabyCarry msg = new GameMsg_C2S_BabyCarry();
            msg.m_nBabyID = babyID;
            msg.m_bCarry = carry;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyCarryRes, GameMsg_S2C_BabyCarryRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyFeed(uint babyID, uint itemID, byte count, Action<GameMsg_S2C_BabyFeedRes> onReturn)
        {
            GameMsg_C2S_BabyFeed msg = new GameMsg_C2S_BabyFeed();
            msg.m_nBabyID = babyID;
            msg.m_nItemID = itemID;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyFeedRes, GameMsg_S2C_BabyFeedRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyGame(byte gameID, Action<GameMsg_S2C_BabyGameRes> onReturn)
        {
            GameMsg_C2S_BabyGame msg = new GameMsg_C2S_BabyGame();
            msg.m_nGameID = gameID;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyGameRes, GameMsg_S2C_BabyGameRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetBabyBag()
        {
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetBabyBagRes, GameMsg_S2C_GetBabyBagRes.CreateMsg);
            SendMsg(new GameMsg_C2S_GetBabyBag());
        }

        public void SendMsg_BabySynthesize(uint formulaID, ushort count, Action<GameMsg_S2C_BabySynthesizeRes> onReturn)
        {
            GameMsg_C2S_BabySynthesize msg = new GameMsg_C2S_BabySynthesize();
            msg.m_nFormulaID = formulaID;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_BabySynthesizeRes, GameMsg_S2C_BabySynthesizeRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyDecompose(Dictionary<long, byte> items, string code, Action<GameMsg_S2C_BabyDecomposeRes> onReturn)
        {
            GameMsg_C2S_BabyDecompose msg = new GameMsg_C2S_BabyDecompose();
            msg.m_mapItems = items;
            msg.m_strCode = code;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyDecomposeRes, GameMsg_S2C_BabyDecomposeRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyGoStudy(uint babyID, byte studyType, Action<GameMsg_S2C_BabyStudyRes> onReturn)
        {
            GameMsg_C2S_BabyStudy msg = new GameMsg_C2S_BabyStudy();
            msg.m_nBabyID = babyID;
            msg.m_nStudyType = studyType;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyStudyRes, GameMsg_S2C_BabyStudyRes.CreateMsg, onReturn);
        }

        public void SendMsg_BabyStudySpeed(uint babyID, uint itemID, byte speedType, Action<GameMsg_S2C_BabyStudySpeedRes> onReturn)
        {
            GameMsg_C2S_BabyStudySpeed msg = new GameMsg_C2S_BabyStudySpeed();
            msg.m_nBabyID = babyID;
            msg.m_nItemID = itemID;
            msg.m_nSpeedType = speedType;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyStudySpeedRes, GameMsg_S2C_BabyStudySpeedRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetBabyRank(ClientData.EBabyAbilityType type, byte page, byte count, Action<GameMsg_S2C_GetBabyRankRes> onReturn)
        {
            GameMsg_C2S_GetBabyRank msg = new GameMsg_C2S_GetBabyRank();
            msg.m_nType = (byte)type;
            msg.m_nPage = page;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_GetBabyRankRes, GameMsg_S2C_GetBabyRankRes.CreateMsg, onReturn);
        }

        public void SendMsg_StartTravel(uint babyID, List<uint> items)
        {
            GameMsg_C2S_BabyTravel msg = new GameMsg_C2S_BabyTravel();
            msg.m_nBabyID = babyID;
            msg.m_listItem = items;
            SendMsg(msg);
        }

        public void SendMsg_GetAlbum(byte page, byte count, Action<GameMsg_S2C_BabyTravelPhotoRes> onReturn)
        {
            GameMsg_C2S_BabyTravelPhoto msg = new GameMsg_C2S_BabyTravelPhoto();
            msg.m_nPage = page;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyTravelPhotoRes, GameMsg_S2C_BabyTravelPhotoRes.CreateMsg, onReturn);
        }

        public void SendMsg_DeletePhoto(uint photoID, Action<GameMsg_S2C_DeleteBabyTravelPhotoRes> onReturn)
        {
            GameMsg_C2S_DeleteBabyTravelPhoto msg = new GameMsg_C2S_DeleteBabyTravelPhoto();
            msg.m_nPhotoID = photoID;
            SendMsg(msg, GameMsgType.MSG_S2C_DeleteBabyTravelPhotoRes, GameMsg_S2C_DeleteBabyTravelPhotoRes.CreateMsg, onReturn);
        }

        public void SendMsg_SharePhoto(Action<GameMsg_S2C_ShareBabyTravelPhotoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_ShareBabyTravelPhoto(), GameMsgType.MSG_S2C_ShareBabyTravelPhotoRes, GameMsg_S2C_ShareBabyTravelPhotoRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetBabyHandbook(Action<GameMsg_S2C_GetBabyHandbookRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetBabyHandbook(), GameMsgType.MSG_S2C_GetBabyHandbookRes, GameMsg_S2C_GetBabyHandbookRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetBabyHandbookReward(uint handbookID, Action<GameMsg_S2C_BabyHandbookRewardRes> onReturn)
        {
            GameMsg_C2S_BabyHandbookReward msg = new GameMsg_C2S_BabyHandbookReward();
            msg.m_nHandbookID = handbookID;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyHandbookRewardRes, GameMsg_S2C_BabyHandbookRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_PresentNative(uint handbookID, Action<GameMsg_S2C_SendBabyTravelItemRes> onReturn)
        {
            GameMsg_C2S_SendBabyTravelItem msg = new GameMsg_C2S_SendBabyTravelItem();
            msg.m_nHandbookID = handbookID;
            SendMsg(msg, GameMsgType.MSG_S2C_SendBabyTravelItemRes, GameMsg_S2C_SendBabyTravelItemRes.CreateMsg, onReturn);
        }

        public void SendMsg_UpdateBabyCloth(uint babyID, List<long> clothes)
        {
            GameMsg_C2S_UpdateBabyCloth msg = new GameMsg_C2S_UpdateBabyCloth();
            msg.m_nBabyID = babyID;
            msg.m_listCloth = clothes;
            SendMsg(msg);
        }

        public void SendMsg_BabyExecuteAction(uint babyID, uint actionID, Action<GameMsg_S2C_BabyExecuteActionRes> onReturn)
        {
            GameMsg_C2S_BabyExecuteAction msg = new GameMsg_C2S_BabyExecuteAction();
            msg.m_nBabyID = babyID;
            msg.m_nActionID = actionID;
            SendMsg(msg, GameMsgType.MSG_S2C_BabyExecuteActionRes, GameMsg_S2C_BabyExecuteActionRes.CreateMsg, onReturn);
        }
        #endregion

        #region 角色
        public void RegPushMsgUpdateRoleMoney(Action<GameMsg_S2C_UpdateRoleMoney> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateRoleMoney, GameMsg_S2C_UpdateRoleMoney.CreateMsg, onPush);
        }

        public void RegPushMsgUpdateRoleExp(Action<GameMsg_S2C_UpdateRoleExp> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_UpdateRoleExp, GameMsg_S2C_UpdateRoleExp.CreateMsg, onPush);
        }

        public void RegPushMsgFunctionSwitch(Action<GameMsg_S2C_SyncFunctionSwitch> onPush)
        {
            SetMsgHandler(GameMsgType.MSG_S2C_SyncFunctionSwitch, GameMsg_S2C_SyncFunctionSwitch.CreateMsg, onPush);
        }

        public void RemoveRoleRegisterMsg()
        {
            RemoveMsgHandlers(GameMsgType.MSG_S2C_UpdateRoleMoney, GameMsgType.MSG_S2C_UpdateRoleExp, GameMsgType.MSG_S2C_SyncFunctionSwitch);
        }

        public void SendMsgChangeBirthday(GameMsg_C2S_ChangeBirthday msg, Action<GameMsg_S2C_ChangeBirthdayRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeBirthdayRes, GameMsg_S2C_ChangeBirthdayRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeRoleCity(GameMsg_C2S_ChangeRoleCity msg, Action<GameMsg_S2C_ChangeRoleCityRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeRoleCityRes, GameMsg_S2C_ChangeRoleCityRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeSignature(GameMsg_C2S_ChangeSignature msg, Action<GameMsg_S2C_ChangeSignatureRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeSignatureRes, GameMsg_S2C_ChangeSignatureRes.CreateMsg, onReturn);
        }

        public void SendMsgActivateFlightItem(uint itemID, Action<GameMsg_S2C_ActivateFlightItemRes> onReturn)
        {
            GameMsg_C2S_ActivateFlightItem msg = new GameMsg_C2S_ActivateFlightItem();
            msg.m_nItemID = itemID;
            SendMsg(msg, GameMsgType.MSG_S2C_ActivateFlightItemRes, GameMsg_S2C_ActivateFlightItemRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeBackground(uint background, Action<GameMsg_S2C_ChangeBackgroundRes> onReturn)
        {
            GameMsg_C2S_ChangeBackground msg = new GameMsg_C2S_ChangeBackground();
            msg.m_nBackground = background;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeBackgroundRes, GameMsg_S2C_ChangeBackgroundRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeHeadFrame(uint headFrame, Action<GameMsg_S2C_ChangeHeadFrameRes> onReturn)
        {
            GameMsg_C2S_ChangeHeadFrame msg = new GameMsg_C2S_ChangeHeadFrame();
            msg.m_nHeadFrame = headFrame;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeHeadFrameRes, GameMsg_S2C_ChangeHeadFrameRes.CreateMsg, onReturn);
        }

        public void SendMsgBuyBeautify(byte type, ushort index, Action<GameMsg_S2C_BuyBeautifyRes> onReturn)
        {
            GameMsg_C2S_BuyBeautify msg = new GameMsg_C2S_BuyBeautify();
            msg.m_nType = type;
            msg.m_nIndex = index;
            SendMsg(msg, GameMsgType.MSG_S2C_BuyBeautifyRes, GameMsg_S2C_BuyBeautifyRes.CreateMsg, onReturn);
        }

        public void SendMsgBeautifyExchange(ushort exchangeID, Action<GameMsg_S2C_BeautifyExchangeRes> onReturn)
        {
            GameMsg_C2S_BeautifyExchange msg = new GameMsg_C2S_BeautifyExchange();
            msg.m_nExchangeID = exchangeID;
            SendMsg(msg, GameMsgType.MSG_S2C_BeautifyExchangeRes, GameMsg_S2C_BeautifyExchangeRes.CreateMsg, onReturn);
        }

        public void SendMsgSetBeautify(GameMsg_C2S_SetBeautify msg, Action<GameMsg_S2C_SetBeautifyRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_SetBeautifyRes, GameMsg_S2C_SetBeautifyRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeMood(byte mood, Action<GameMsg_S2C_ChangeMoodRes> onReturn)
        {
            GameMsg_C2S_ChangeMood msg = new GameMsg_C2S_ChangeMood();
            msg.m_nMood = mood;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeMoodRes, GameMsg_S2C_ChangeMoodRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeNameColor(uint itemID, Action<GameMsg_S2C_ChangeNameColorRes> onReturn)
        {
            GameMsg_C2S_ChangeNameColor msg = new GameMsg_C2S_ChangeNameColor();
            msg.m_nItemID = itemID;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeNameColorRes, GameMsg_S2C_ChangeNameColorRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeTheme(uint theme, Action<GameMsg_S2C_ChangeThemeRes> onReturn)
        {
            GameMsg_C2S_ChangeTheme msg = new GameMsg_C2S_ChangeTheme();
            msg.m_nTheme = theme;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeThemeRes, GameMsg_S2C_ChangeThemeRes.CreateMsg, onReturn);
        }

        public void SendMsgSetHorseCardID(uint cardID, Action<GameMsg_S2C_SetHorseCardIDRes> onReturn)
        {
            GameMsg_C2S_SetHorseCardID msg = new GameMsg_C2S_SetHorseCardID();
            msg.m_nCardID = cardID;
            SendMsg(msg, GameMsgType.MSG_S2C_SetHorseCardIDRes, GameMsg_S2C_SetHorseCardIDRes.CreateMsg, onReturn);
        }

        public void SendMsgChangeRoleName(string name, bool useCard, Action<GameMsg_S2C_ChangeRoleNameRes> onReturn)
        {
            GameMsg_C2S_ChangeRoleName msg = new GameMsg_C2S_ChangeRoleName();
            msg.m_strRoleName = name;
            msg.m_bUseCard = useCard;
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeRoleNameRes, GameMsg_S2C_ChangeRoleNameRes.CreateMsg, onReturn);
        }

        public void SendMsgGetGrowthLineInfo(Action<GameMsg_S2C_GetGrowthLineInfoRes> onReturn)
        {
            GameMsg_C2S_GetGrowthLineInfo msg = new GameMsg_C2S_GetGrowthLineInfo();
            SendMsg(msg, GameMsgType.MSG_S2C_GetGrowthLineInfoRes, GameMsg_S2C_GetGrowthLineInfoRes.CreateMsg, onReturn);
        }

        public void SendMsgGetGrowthLineReward(uint funcID, Action<GameMsg_S2C_GetGrowthLineRewardRes> onReturn)
        {
            GameMsg_C2S_GetGrowthLineReward msg = new GameMsg_C2S_GetGrowthLineReward();
            msg.m_nFuncID = funcID;
            SendMsg(msg, GameMsgType.MSG_S2C_GetGrowthLineRewardRes, GameMsg_S2C_GetGrowthLineRewardRes.CreateMsg, onReturn);
        }
        #endregion
    

        #region 活动
        public void SendMsg_ActivityCarnivalInfo(GameMsg_C2S_ActivityCarnivalInfo msg, Action<GameMsg_S2C_ActivityCarnivalInfoRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ActivityCarnivalInfoRes, GameMsg_S2C_ActivityCarnivalInfoRes.CreateMsg, onReturn);
        }

        public void SendMsg_OpenCarnival(GameMsg_C2S_OpenCarnival msg, Action<GameMsg_S2C_OpenCarnivalRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_OpenCarnivalRes, GameMsg_S2C_OpenCarnivalRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivityStarAvenueInfo(Action<GameMsg_S2C_GetActivityStarAvenueInfoRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetActivityStarAvenueInfo(), GameMsgType.MSG_S2C_GetActivityStarAvenueInfoRes, GameMsg_S2C_GetActivityStarAvenueInfoRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivitySpriteHatchPool(Action<GameMsg_S2C_GetActivitySpriteHatchPoolRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetActivitySpriteHatchPool(), GameMsgType.MSG_S2C_GetActivitySpriteHatchPoolRes, GameMsg_S2C_GetActivitySpriteHatchPoolRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivitySpriteHatchPoolReward(GameMsg_C2S_GetActivitySpriteHatchPoolReward msg, Action<GameMsg_S2C_GetActivitySpriteHatchPoolRewardRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_GetActivitySpriteHatchPoolRewardRes, GameMsg_S2C_GetActivitySpriteHatchPoolRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_ActivityStarAvenueRank(GameMsg_C2S_ActivityStarAvenueRank msg, Action<GameMsg_S2C_ActivityStarAvenueRankRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ActivityStarAvenueRankRes, GameMsg_S2C_ActivityStarAvenueRankRes.CreateMsg, onReturn);
        }

        public void SendMsg_ActivityStarAvenueReward(GameMsg_C2S_ActivityStarAvenueReward msg, Action<GameMsg_S2C_ActivityStarAvenueRewardRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ActivityStarAvenueRewardRes, GameMsg_S2C_ActivityStarAvenueRewardRes.CreateMsg, onReturn);
        }

        public void SendMsg_ActivityStarAvenueBuyLevel(byte index, Action<GameMsg_S2C_ActivityStarAvenueBuyLevelRes> onReturn)
        {
            GameMsg_C2S_ActivityStarAvenueBuyLevel msg = new GameMsg_C2S_ActivityStarAvenueBuyLevel();
            msg.m_nIndex = index;
            SendMsg(msg, GameMsgType.MSG_S2C_ActivityStarAvenueBuyLevelRes, GameMsg_S2C_ActivityStarAvenueBuyLevelRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetActivityEgg(Action<GameMsg_S2C_GetActivityEggRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_GetActivityEgg(), GameMsgType.MSG_S2C_GetActivityEggRes, GameMsg_S2C_GetActivityEggRes.CreateMsg, onReturn);
        }

        public void SendMsg_ReceiveEggWelfare(byte index, Action<GameMsg_S2C_ReceiveEggWelfareRes> onReturn)
        {
            GameMsg_C2S_ReceiveEggWelfare msg = new GameMsg_C2S_ReceiveEggWelfare();
            msg.m_nIndex = index;
            SendMsg(msg, GameMsgType.MSG_S2C_ReceiveEggWelfareRes, GameMsg_S2C_ReceiveEggWelfareRes.CreateMsg, onReturn);
        }

        public void SendMsg_RefreshBlindBox(GameMsg_C2S_RefreshBlindBox msg, Action<GameMsg_S2C_RefreshBlindBoxRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_RefreshBlindBoxRes, GameMsg_S2C_RefreshBlindBoxRes.CreateMsg, onReturn);
        }

        public void SendMsg_BuyBlindBox(GameMsg_C2S_BuyBlindBox msg, Action<GameMsg_S2C_BuyBlindBoxRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_BuyBlindBoxRes, GameMsg_S2C_BuyBlindBoxRes.CreateMsg, onReturn);
        }

        public void SendMsg_BlindBoxUseLucky(GameMsg_C2S_BlindBoxUseLucky msg, Action<GameMsg_S2C_BlindBoxUseLuckyRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_BlindBoxUseLuckyRes, GameMsg_S2C_BlindBoxUseLuckyRes.CreateMsg, onReturn);
        }

        public void SendMsg_OpenBlindBox(GameMsg_C2S_OpenBlindBox msg, Action<GameMsg_S2C_OpenBlindBoxRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_OpenBlindBoxRes, GameMsg_S2C_OpenBlindBoxRes.CreateMsg, onReturn);
        }

        public void SendMsg_SendBlindBox(GameMsg_C2S_SendBlindBox msg, Action<GameMsg_S2C_SendBlindBoxRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_SendBlindBoxRes, GameMsg_S2C_SendBlindBoxRes.CreateMsg, onReturn);
        }

        public void SendMsg_DestroyBlindBox(GameMsg_C2S_DestroyBlindBox msg, Action<GameMsg_S2C_DestroyBlindBoxRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_DestroyBlindBoxRes, GameMsg_S2C_DestroyBlindBoxRes.CreateMsg, onReturn);
        }

        public void SendMsg_NationRebateCharge(GameMsg_C2S_NationRebateCharge msg, Action<GameMsg_S2C_NationRebateChargeRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_NationRebateChargeRes, GameMsg_S2C_NationRebateChargeRes.CreateMsg, onReturn);
        }

        public void SendMsg_BuyLimitedTimePurchase(byte id, byte count, Action<GameMsg_S2C_BuyLimitedTimePurchaseRes> onReturn)
        {
            GameMsg_C2S_BuyLimitedTimePurchase msg = new GameMsg_C2S_BuyLimitedTimePurchase();
            msg.m_nID = id;
            msg.m_nCount = count;
            SendMsg(msg, GameMsgType.MSG_S2C_BuyLimitedTimePurchaseRes, GameMsg_S2C_BuyLimitedTimePurchaseRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetDancerGiftReward(uint giftID, Action<GameMsg_S2C_GetDancerGiftRewardRes> onReturn)
        {
            GameMsg_C2S_GetDancerGiftReward msg = new GameMsg_C2S_GetDancerGiftReward();
            msg.m_nGiftID = giftID;
            SendMsg(msg, GameMsgType.MSG_S2C_GetDancerGiftRewardRes, GameMsg_S2C_GetDancerGiftRewardRes.CreateMsg, onReturn);
        }
        #endregion

        #region 庭院
        public void SendMsg_HomeSellItems(GameMsg_C2S_HomeSellItems msg, Action<GameMsg_S2C_HomeSellItemsRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_HomeSellItemsRes, GameMsg_S2C_HomeSellItemsRes.CreateMsg, onReturn);
        }

        public void SendMsg_ChangeHomeVisit(GameMsg_C2S_ChangeHomeVisit msg, Action<GameMsg_S2C_ChangeHomeVisitRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_ChangeHomeVisitRes, GameMsg_S2C_ChangeHomeVisitRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetHomePlayerList(GameMsg_C2S_GetHomePlayerList msg, Action<GameMsg_S2C_GetHomePlayerListRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_GetHomePlayerListRes, GameMsg_S2C_GetHomePlayerListRes.CreateMsg, onReturn);
        }

        public void SendMsg_CheckHomeVisit(GameMsg_C2S_CheckHomeVisit msg, Action<GameMsg_S2C_CheckHomeVisitRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_CheckHomeVisitRes, GameMsg_S2C_CheckHomeVisitRes.CreateMsg, onReturn);
        }

        public void SendMsg_HomeOrderHelp(GameMsg_C2S_HomeOrderHelp msg, Action<GameMsg_S2C_HomeOrderHelpRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_HomeOrderHelpRes, GameMsg_S2C_HomeOrderHelpRes.CreateMsg, onReturn);
        }

        public void SendMsg_HomeBuyOrderTimes(GameMsg_C2S_HomeBuyOrderTimes msg, Action<GameMsg_S2C_HomeBuyOrderTimesRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_HomeBuyOrderTimesRes, GameMsg_S2C_HomeBuyOrderTimesRes.CreateMsg, onReturn);
        }

        public void SendMsg_OneClickPlant(GameMsg_C2S_OneClick_Plant msg, Action<GameMsg_S2C_OneClick_PlantRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_OneClick_PlantRes, GameMsg_S2C_OneClick_PlantRes.CreateMsg, onReturn);
        }

        public void SendMsg_OneClickFertilize(GameMsg_C2S_OneClick_Fertilize msg, Action<GameMsg_S2C_OneClick_FertilizeRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_OneClick_FertilizeRes, GameMsg_S2C_OneClick_FertilizeRes.CreateMsg, onReturn);
        }

        public void SendMsg_VisitOneClickFertilizer(GameMsg_C2S_VisitOneClickFertilizer msg, Action<GameMsg_S2C_VisitOneClickFertilizerRes> onReturn)
        {
            SendMsg(msg, GameMsgType.MSG_S2C_VisitOneClickFertilizerRes, GameMsg_S2C_VisitOneClickFertilizerRes.CreateMsg, onReturn);
        }
        #endregion

        #region 世界
        public void SendMsg_PushPopConfig(Action<GameMsg_S2C_PushPopConfigRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_PushPopConfig(), GameMsgType.MSG_S2C_PushPopConfigRes, GameMsg_S2C_PushPopConfigRes.CreateMsg, onReturn);
        }

        public void SendMsg_GetScenePay(Action<GameMsg_S2C_WorldTour_GetScenePayRes> onReturn)
        {
            SendMsg(new GameMsg_C2S_WorldTour_GetScenePay(), GameMsgType.MSG_S2C_WorldTour_GetScenePayRes, GameMsg_S2C_WorldTour_GetScenePayRes.CreateMsg, onReturn);
        }

        public void SendMsg_CheckPayScene(uint sceneID, Action<GameMsg_S2C_WorldTour_CheckPaySceneRes> onReturn)
        {
            GameMsg_C2S_WorldTour_CheckPayScene msg = new GameMsg_C2S_WorldTour_CheckPayScene();
            msg.m_nSceneID = sceneID;
            SendMsg(msg, GameMsgType.MSG_S2C_WorldTour_CheckPaySceneRes, GameMsg_S2C_WorldTour_CheckPaySceneRes.CreateMsg, onReturn);
        }
        #endregion
    }
}
