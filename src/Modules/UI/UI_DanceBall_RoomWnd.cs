/*
 * Runs the dance-ball room screen: it wires the buttons, listens for room and dance-party messages
 * through Messenger, and keeps the invite cells, the cancel-invite button, the power label and the
 * action button in step with server replies. Incoming dance invites fill free slots in
 * listInviteDance, replies and cancels hide them, and an outgoing invite that is pending hides the
 * side panels and chat. OnReadShow starts the event countdown and preloads the room music; once
 * every track has loaded, a one-second repeating call plays random tracks for their configured
 * length. Incoming action-card invites are queued and shown one at a time, and Update declines the
 * front one after timeDue seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Items;
using Common.Messenger;
using GameCamera;
using Common;

namespace Modules.UI
{
    public class UI_DanceBall_RoomWnd : UIWndBase
    {
        /// <summary>
        /// uint.MaxValue marks that no total has been read yet, so the first RefreshPower never
        /// sends a power-change message; after that it holds the last total, so a rise from 0 can
        /// be detected.
        /// </summary>
        uint oldPowerCount = uint.MaxValue;
        /// <summary>
        /// Seconds each queued action-card invite may wait before Update declines it; it is
        /// reloaded into currDue on each enqueue and each decline.
        /// </summary>
        float timeDue = 10f;

        #region 组件
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnAction;
        [SerializeField]
        private GameObject btnInvite;
        [SerializeField]
        private GameObject btnQuickChat;
        [SerializeField]
        private GameObject functionSelectObj;
        /// <summary>
        /// Fixed pool of invite cells, looked up by roleID; a cell whose roleID is 0 counts as free
        /// for AddInviteDance.
        /// </summary>
        [SerializeField]
        private List<UI_Cell_DanceBall_InviteDance> listInviteDance;
        [SerializeField]
        private UIGrid gridInvite;
        [SerializeField]
        private UI_LabelCountDown leftTime;
        [SerializeField]
        private UILabel lblPower;
        [SerializeField]
        private GameObject btnPowerAdd;
        [SerializeField]
        private UITextureEx texPower;
        [SerializeField]
        private GameObject btnCancelInvite;
        /// <summary>
        /// Toggled together by SetActiveObjs; each element is dereferenced, so every slot must be
        /// assigned.
        /// </summary>
        [SerializeField]
        private GameObject[] hideGameObjects; 
        #endregion

        /// <summary>
        /// Filled by InitMusic when the window is read to show, picked from at random by
        /// PlayNextMusic, and emptied in OnHideWnd after each track's audio is deleted.
        /// </summary>
        private List<Item_t_bgm> listBgmConfig;

        /// <summary>
        /// Set when the countdown finishes, so that closing a settlement window afterwards still
        /// ends the dance through CutTimeDanceEnd.
        /// </summary>
        private bool isLeftTimeEnd;

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_dance_ball_room;
        }

        /// <summary>
        /// Each key, type argument and handler here must match its counterpart in RemoveMessage, or
        /// the handler cannot be removed.
        /// </summary>
        public override void RegisterMessage()
        {
            Messenger<GameMsg_S2C_QuitRoomSuc>.AddListener(ClientData.ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<GameMsg_S2C_DanceParty_NotifyDanceInvite>.AddListener("str_CallDancePartyNotifyDanceInvite", NotifyDanceInvite);
            Messenger<GameMsg_S2C_DanceParty_ReplyDanceInviteRes>.AddListener("str_CallDancePartyReplyDanceInviteRes", OnReplyDanceInviteRes);
            Messenger<GameMsg_S2C_DanceParty_NotifyReplyDanceInvite>.AddListener("str_CallDancePartyNotifyReplyDanceInvite", NotifyReplyDanceInvite);
            Messenger<GameMsg_S2C_DanceParty_DanceInviteRes>.AddListener("str_CallDancePartyDanceInviteRes", OnDanceInviteRes);
            Messenger<GameMsg_S2C_DanceParty_ChangeAreaRes>.AddListener("str_CallDancePartyChangeAreaRes", OnChangeAreaRes);
            Messenger<GameMsg_S2C_DanceParty_InfoRes>.AddListener("str_CallDancePartyInfoRes", OnDancePartyInfoRes);
            Messenger.AddListener("ShowMsgBuyComplete", BuyComplete);
            Messenger<uint>.AddListener("str_DancePartyInviteRangle", OnInviteRangle);
            Messenger<Item_t_animation_card, uint>.AddListener("Action_ReveciveDoAcion", ReveciveDoAcion); 
            Messenger.AddListener("RefreshPlayerActionState", RefreshPlayerActionState); 
            Messenger<uint, uint, uint>.AddListener("AniCardStop", PlayerStopAniCard);
            Messenger<uint, uint, byte>.AddListener("ResObjectInterection", ResObjectInterection);
            Messenger<byte>.AddListener("Str_EndDanceBall", OnSelfDanceTeamEndDance); 
            Messenger.AddListener("str_CloseSettlementWnd", OnCloseSettlementWnd);
        }

        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_QuitRoomSuc>.RemoveListener(ClientData.ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<GameMsg_S2C_DanceParty_NotifyDanceInvite>.RemoveListener("str_CallDancePartyNotifyDanceInvite", NotifyDanceInvite);
            Messenger<GameMsg_S2C_DanceParty_ReplyDanceInviteRes>.RemoveListener("str_CallDancePartyReplyDanceInviteRes", OnReplyDanceInviteRes);
            Messenger<GameMsg_S2C_DanceParty_NotifyReplyDanceInvite>.RemoveListener("str_CallDancePartyNotifyReplyDanceInvite", NotifyReplyDanceInvite);
            Messenger<GameMsg_S2C_DanceParty_DanceInviteRes>.RemoveListener("str_CallDancePartyDanceInviteRes", OnDanceInviteRes);
            Messenger<GameMsg_S2C_DanceParty_ChangeAreaRes>.RemoveListener("str_CallDancePartyChangeAreaRes", OnChangeAreaRes);
            Messenger<GameMsg_S2C_DanceParty_InfoRes>.RemoveListener("str_CallDancePartyInfoRes", OnDancePartyInfoRes);
            Messenger.RemoveListener("ShowMsgBuyComplete", BuyComplete);
            Messenger<uint>.RemoveListener("str_DancePartyInviteRangle", OnInviteRangle);
            Messenger<Item_t_animation_card, uint>.RemoveListener("Action_ReveciveDoAcion", ReveciveDoAcion);
            Messenger.RemoveListener("RefreshPlayerActionState", RefreshPlayerActionState);
            Messenger<uint, uint, uint>.RemoveListener("AniCardStop", PlayerStopAniCard);
            Messenger<uint, uint, byte>.RemoveListener("ResObjectInterection", ResObjectInterection);
            Messenger<byte>.RemoveListener("Str_EndDanceBall", OnSelfDanceTeamEndDance);
            Messenger.RemoveListener("str_CloseSettlementWnd", OnCloseSettlementWnd);
        }

        /// <summary>
        /// Click handlers are bound here; the safe-area components keep the anchored corner panels
        /// clear of screen insets.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(functionSelectObj).onClick = OnClickFunctionBtn;
            UIEventListener.Get(btnQuickChat).onClick = OnClickQuickChat;
            UIEventListener.Get(btnInvite).onClick = OnClickInvite;
            UIEventListener.Get(btnAction).onClick = OnClickAction;
            UIEventListener.Get(btnPowerAdd).onClick = OnClickPowerAdd;
            UIEventListener.Get(btnCancelInvite).onClick = OnClickCancelInvite;

            //右侧控件做右安全区域像素对应
            SafeArea.AddComponent(transform.Find("Panel/TopRight"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel/Anchor_BR"), ESafeArea.Right);
            //左侧控件做左安全区域像素对应
            SafeArea.AddComponent(transform.Find("Panel/Anchor_TL"), ESafeArea.Left);
        }

        /// <summary>
        /// Creates the chat view, hides the cancel-invite button and restores the panels through
        /// RefreshBtnCancelInviteShow(false, false), then refreshes the action button and power and
        /// sets the icon of the dance-ball consume item.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            UI_Chat_Ctrl.CreateView(new ChatCtrlExtend { isOpenVoice = true, isOpenOptimize = true, isOpenHideBtn = true });
            RefreshBtnCancelInviteShow(false, false);
            RefreshPlayerActionState();
            RefreshPower();
            uint powerItem = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.DanceBall);
            texPower.SetIconTexture(powerItem);
        }

        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            SetActiveRoot(state, state);
        }
        /// <summary>
        /// state drives the joystick, the left player list, hideGameObjects and the shown invite
        /// cells; chat is driven separately by isChatShow. Windows that are not found are skipped.
        /// </summary>
        public void SetActiveRoot(bool state, bool isChatShow)
        {
            SetChatActiveState(isChatShow);
            UIWndBase ui_joystick = UIManager.GetUIWnd(UIFlag.ui_joy_stick);
            UIWndBase ui_playerList = UIManager.GetUIWnd(UIFlag.ui_room_left_player_list);
            if (ui_joystick != null)
            {
                ui_joystick.SetActiveByRoot(state);
            }
            if (ui_playerList != null)
            {
                ui_playerList.SetActiveByRoot(state);
            }
            SetActiveObjs(state);
        }

        /// <summary>
        /// Only invite cells that are currently shown receive HideObj(state); free cells are left
        /// as they are.
        /// </summary>
        public void SetActiveObjs(bool state)
        {
            for (int i = 0, count = hideGameObjects.Length; i < count; i++)
            {
                hideGameObjects[i].SetActive(state);
            }
            for (int i = 0, count = listInviteDance.Count; i < count; i++)
            {
                if (listInviteDance[i].isShow)
                {
                    listInviteDance[i].HideObj(state);
                }
            }
        }

        public void SetChatActiveState(bool state)
        {
            UIWndBase chatview1 = UIManager.GetUIWnd(UIFlag.ui_chat_bubble);
            UIWndBase chatview2 = UIManager.GetUIWnd(UIFlag.ui_chat_ctrl);
            if (chatview1 != null)
            {
                chatview1.SetActiveByRoot(state);
            }
            if (chatview2 != null)
            {
                chatview2.SetActiveByRoot(state);
            }
        }

        /// <summary>
        /// The remaining open time seeds the countdown with two zero-padded fields; each tick
        /// stores the remaining time on ClientDanceBall, and at one second or less the dance is
        /// ended and a quit request is sent.
        /// </summary>
        public override void OnReadShow()
        {
            int time = CSingleton<ClientDanceBall>.Singleton.LeftOpenTime;
            string format = Localization.Get("舞会剩余时间  {0:D2}:{1:D2}");
            leftTime.Show(format, time, false, false, actionCall: (float cutTime) =>
            {
                CSingleton<ClientDanceBall>.Singleton.leftDanceBallTime = cutTime;
                if (cutTime <= 1)
                {
                    CutTimeDanceEnd();
                }
            });
            leftTime.onFinished = () =>
            {
                isLeftTimeEnd = true;
            };
            InitMusic();
        }

        /// <summary>
        /// Reverses InitMusic: each preloaded track is deleted, the list is cleared, and the BGM
        /// module is re-enabled and the BGM channel resumed.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0, count = listBgmConfig.Count; i < count; i++)
            {
                AudioManager.DeleteAudio(listBgmConfig[i].f_Resources);
            }
            listBgmConfig.Clear();
            AppInterface.BGMModule.GetBGM().SetDataState(true);
            AudioManager.GetAudioSource(eAudioChannel.BGM).Play();
        }

        void OnCloseSettlementWnd()
        {
            if (isLeftTimeEnd)
            {
                CutTimeDanceEnd();
            }
        }

        /// <summary>
        /// Only shows a tip and requests the quit; the actual teardown runs in QuitRoom once the
        /// QuitRoomSuc message arrives.
        /// </summary>
        void CutTimeDanceEnd()
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("本场舞会已经结束，期待您的下次赴约~"));
            CSingleton<ClientRoom>.Singleton.SendMsgQuitRoom();
        }

        /// <summary>
        /// Stops the repeating music countdown started by LoadOtherComplete or
        /// OnSelfDanceTeamEndDance, so it does not tick while the window is disabled.
        /// </summary>
        void OnDisable()
        {
            this.CancelInvoke("MusicTimeCountDown");
        }

        /// <summary>
        /// Seconds left before the front action-card invite is declined automatically.
        /// </summary>
        float currDue;
        /// <summary>
        /// Counts down only while invites are queued. For example, with timeDue 10 and three
        /// invites queued, the front one is declined after 10 s and the next is shown with a fresh
        /// 10 s. An invite that arrives in the meantime also restarts the front one's timer.
        /// </summary>
        void Update()
        {
            if (askQueue.Count > 0)
            {
                currDue -= Time.deltaTime;
                if (currDue <= 0)
                {
                    CancelHandle();
                }
            }
        }

        /// <summary>
        /// The quit request is sent only after the player confirms; the cancel and extra callbacks
        /// are left null.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("IsSureQuitRoom"), () =>
            {
                CSingleton<ClientRoom>.Singleton.SendMsgQuitRoom();
            },null,null);
        }

        void QuitRoomSuc(GameMsg_S2C_QuitRoomSuc msg)
        {
            QuitRoom(msg);
        }

        /// <summary>
        /// A nonzero m_nQuitType is shown using its number as the localization key. The room is
        /// then left, dance-ball state is cleared and the world UI is loaded.
        /// </summary>
        void QuitRoom(GameMsg_S2C_QuitRoomSuc msg)
        {
            if (msg.m_nQuitType != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nQuitType.ToString()));
            }
            AppInterface.RoomModule.QuitRoom();
            CSingleton<ClientDanceBall>.Singleton.ClearDanceBall();
            CSingleton<GameLogic>.Singleton.LoadWorldUI();
        }

        void OnClickFunctionBtn(GameObject go)
        {
            // The quick-enter window is opened with a fixed offset of 200 on x.
            Vector3 vec = new Vector3(200, 0, 0);
            UIManager.ShowUISync(UIFlag.ui_quick_enter, vec);
        }

        void OnClickQuickChat(GameObject go)
        {
            UI_DanceBall_QuickChatWnd.Create();
        }

        void OnClickInvite(GameObject go)
        {
            UI_DanceBall_InviteWnd.Create(false);
        }

        /// <summary>
        /// Asks the server to stop the current animation card; PlayerStopAniCard later completes
        /// any accept that was put off while the card played.
        /// </summary>
        void OnClickAction(GameObject go)
        {
            CSingleton<ClientRoom>.Singleton.ReqStopAniCard();
        }
        /// <summary>
        /// While the local player is using an animation card, the accept is put off: the inviter is
        /// remembered, a stop is requested, and PlayerStopAniCard calls back here once the stop is
        /// reported, at which point the reply is sent.
        /// </summary>
        public void AcceptInvite(uint roleID)
        {
            if(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.IsUseAnimCard(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID))
            {
                actionAcceptInviteId = roleID;
                OnClickAction(null);
                return;
            }            
            CSingleton<ClientDanceBall>.Singleton.SendMsgReplyDanceInvite(roleID, true);
        }

        /// <summary>
        /// Zero means no accept is waiting; it is cleared when the server answers the reply in
        /// OnReplyDanceInviteRes.
        /// </summary>
        uint actionAcceptInviteId = 0;
        /// <summary>
        /// Reacts only when the local player is the asker or the receiver of the stopped card, and
        /// only if an accept is waiting.
        /// </summary>
        void PlayerStopAniCard(uint cardId, uint askerId, uint recvId)
        {
            uint selfRoleID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            if (selfRoleID == askerId || selfRoleID == recvId)
            {
                if (actionAcceptInviteId != 0)
                {
                    AcceptInvite(actionAcceptInviteId);
                }
            }
        }

        public void ReduceInvite(uint roleID)
        {
            CSingleton<ClientDanceBall>.Singleton.SendMsgReplyDanceInvite(roleID, false);
        }

        /// <summary>
        /// Clears any accept that was waiting and hides the invite cell without the cancel tip; if
        /// the invite was agreed, panels and chat are hidden for the dance.
        /// </summary>
        void OnReplyDanceInviteRes(GameMsg_S2C_DanceParty_ReplyDanceInviteRes msg)
        {
            actionAcceptInviteId = 0;
            RemoveInviteDance(msg.m_nInviteID, false);
            if (msg.m_bAgree)
            {
                SetActiveRoot(false, false);
            }
        }
        /// <summary>
        /// 应答回复
        /// </summary>
        /// <param name="msg"></param>
        void NotifyReplyDanceInvite(GameMsg_S2C_DanceParty_NotifyReplyDanceInvite msg)
        {
            // A refusal hides the button and restores the panels; an agreement hides only the
            // button, so the panels stay hidden for the dance.
            if (msg.m_bAgree == false)
            {
                RefreshBtnCancelInviteShow(false, msg.m_bNpc);
            }
            else
            {
                CSingleton<ClientDanceBall>.Singleton.isShowCancelInvite = false;
                btnCancelInvite.SetActive(false);
            }
        }

        /// <summary>
        /// The button is shown only when show is true and the target is not an NPC, and that flag
        /// is stored on ClientDanceBall so new invite cells receive it. For example, show true with
        /// isNpc true hides the button but still hides the panels, because SetActiveRoot uses !show
        /// alone.
        /// </summary>
        void RefreshBtnCancelInviteShow(bool show, bool isNpc)
        {
            CSingleton<ClientDanceBall>.Singleton.isShowCancelInvite = show && !isNpc;
            btnCancelInvite.SetActive(show && !isNpc);
            // While an invite is pending, the side panels and chat are hidden; both return once
            // the invite ends.
            SetActiveRoot(!show, !show);
        }
        /// <summary>
        /// 添加舞蹈邀请
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="strNickName"></param>
        void AddInviteDance(uint roleID, string strNickName)
        {
            RoomPlayerData catchroom = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer.Find(s => s.roleId == roleID);
            // A cell already holding this role is re-initialised in place; otherwise the first
            // free cell (roleID 0) is used, and if no cell is free the invite is not shown.
            UI_Cell_DanceBall_InviteDance dance = listInviteDance.Find(s => s.roleID == roleID);
            if (dance != null)
            {
                dance.InitInfo(roleID, strNickName, catchroom.sextype, catchroom.FrameID, this, CSingleton<ClientDanceBall>.Singleton.isShowCancelInvite);
            }
            else
            {
                for (int i = 0, count = listInviteDance.Count; i < count; i++)
                {
                    if (listInviteDance[i].roleID == 0)
                    {
                        listInviteDance[i].InitInfo(roleID, strNickName, catchroom.sextype, catchroom.FrameID, this, CSingleton<ClientDanceBall>.Singleton.isShowCancelInvite);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// m_bCancel means the inviter withdrew, so the cell shows its cancel tip instead of being
        /// filled.
        /// </summary>
        void NotifyDanceInvite(GameMsg_S2C_DanceParty_NotifyDanceInvite msg)
        {
            if (msg.m_bCancel)
            {
                RemoveInviteDance(msg.m_nInviteID, true);
            }
            else
            {
                AddInviteDance(msg.m_nInviteID, msg.m_strInviteName);
            }
        }

        /// <summary>
        /// otherCancel chooses between showing the cancel tip and hiding the cell; the grid is
        /// repositioned even when no cell matched.
        /// </summary>
        void RemoveInviteDance(uint roleID, bool otherCancel)
        {
            UI_Cell_DanceBall_InviteDance ret = listInviteDance.Find(s => s.roleID == roleID);
            if (ret != null)
            {
                if (otherCancel)
                {
                    ret.ShowCancelTips();
                }
                else
                {
                    ret.Hide();
                }
            }
            gridInvite.Reposition();
        }

        /// <summary>
        /// Declines only when a shown cell exists for that role, so unknown or already hidden
        /// invites send nothing.
        /// </summary>
        void OnInviteRangle(uint roleID)
        {
            UI_Cell_DanceBall_InviteDance cell = listInviteDance.Find(s => s.isShow && s.roleID == roleID);
            if (cell != null)
            {
                ReduceInvite(roleID);
            }
        }

        void BuyComplete()
        {
            RefreshPower();
        }

        /// <summary>
        /// The total is the free count plus every owned dance-ball item, shown over a fixed 5; for
        /// example, 2 free and 1 item gives "3/5". A power-change message is sent only when the
        /// previous reading was 0 and the new total is above 0. Nothing runs while m_party is null,
        /// and oldPowerCount then stays unchanged.
        /// </summary>
        void RefreshPower()
        {
            if (CSingleton<ClientDanceBall>.Singleton.m_party != null)
            {
                uint itemNum = CSingleton<ClientDanceBall>.Singleton.m_party.m_nFreeNum;
                uint powerItem = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.DanceBall);
                itemNum += CSingleton<ClientItem>.Singleton.GetItemAllCount(powerItem);
                if (oldPowerCount != uint.MaxValue && 0 == oldPowerCount && itemNum > 0)
                {
                    CSingleton<ClientDanceBall>.Singleton.SendMsgDancePartyDancePowerChange();
                }
                oldPowerCount = itemNum;

                lblPower.text = string.Format("{0}/{1}", itemNum, 5);
                Messenger<bool>.Broadcast("str_UpdateSelfPowerEffectActive", itemNum != 0);
            }
        }

        /// <summary>
        /// Opens quick-buy for the dance-ball item; after purchase, the ShowMsgBuyComplete message
        /// reaches BuyComplete, which refreshes the label.
        /// </summary>
        void OnClickPowerAdd(GameObject go)
        {
            uint powerItem = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.DanceBall);
            UI_QuickBuySingleWnd.CreateWnd(powerItem);
        }

        /// <summary>
        /// Resends the invite to the stored target with the cancel flag set; the server answer in
        /// OnDanceInviteRes then hides the button and restores the panels.
        /// </summary>
        void OnClickCancelInvite(GameObject go)
        {
            CSingleton<ClientDanceBall>.Singleton.SendMsgDanceInvite(CSingleton<ClientDanceBall>.Singleton.invitedDanceId, CSingleton<ClientDanceBall>.Singleton.isInviteDanceNpc, true);
        }

        
        /// <summary>
        /// A sent invite hides the panels and shows the button unless the target is an NPC; a
        /// confirmed cancel restores them.
        /// </summary>
        void OnDanceInviteRes(GameMsg_S2C_DanceParty_DanceInviteRes msg)
        {
            RefreshBtnCancelInviteShow(!msg.m_bCancel, msg.m_bNpc);
        }

        void OnChangeAreaRes(GameMsg_S2C_DanceParty_ChangeAreaRes msg)
        {

        }

        void OnDancePartyInfoRes(GameMsg_S2C_DanceParty_InfoRes msg)
        {
            RefreshPower();
        }
        /// <summary>
        /// Setting curMusicTime past totalMusicTime makes the immediate first tick switch tracks:
        /// with a total of 180 it becomes 181, the tick raises it to 182, which is at least 180, so
        /// PlayNextMusic runs. With no tracks loaded only the power is refreshed.
        /// </summary>
        void OnSelfDanceTeamEndDance(byte pos)
        {
            RefreshPower();
            if(listBgmConfig.Count <= 0)
            {
                return;
            }
            curMusicTime = totalMusicTime + 1;
            // Any running countdown is cancelled first so only one repeating call remains;
            // OnDisable cancels every pending call by name.
            CancelInvoke("MusicTimeCountDown");
            InvokeRepeating("MusicTimeCountDown", 0, 1);
        }

        #region 背景音乐
        /// <summary>
        /// Number of tracks still loading; each load callback decrements it, and reaching zero
        /// starts playback.
        /// </summary>
        private int musicCount;
        /// <summary>
        /// Length of the current track in one-second ticks, taken from f_Time; it starts at 0, so
        /// the first tick always plays a track.
        /// </summary>
        private float totalMusicTime;
        private float curMusicTime;
        /// <summary>
        /// Mutes the BGM module, then reads the '|'-separated track ids from the first
        /// ball-constant row and preloads each one; uint.Parse throws on an id that is not numeric.
        /// </summary>
        void InitMusic()
        {
            AppInterface.BGMModule.GetBGM().SetDataState(false);
            Common.AudioManager.PauseBGM();
            string[] musicIds = Config_t_ball_constant.Singleton.Array[0].f_BGM.Split('|');
            musicCount = musicIds.Length;
            listBgmConfig = new List<Item_t_bgm>();
            for (int i = 0, count = musicIds.Length; i < count; i++)
            {
                Item_t_bgm config = Config_t_bgm.Singleton.GetConfigById(uint.Parse(musicIds[i]));
                AudioManager.PreLoadAudio(AudioAssetHelp.SubFolder_Music, config.f_Resources, LoadOtherComplete);
                listBgmConfig.Add(config);
            }
        }

        /// <summary>
        /// Once the last track has loaded, the countdown starts with no delay; its first tick
        /// raises curMusicTime from 0 to 1, which reaches totalMusicTime 0, so a track starts at
        /// once.
        /// </summary>
        void LoadOtherComplete()
        {
            this.musicCount--;
            if (this.musicCount == 0)
            {
                if (listBgmConfig.Count <= 0)
                {
                    return;
                }
                this.InvokeRepeating("MusicTimeCountDown", 0, 1);
            }
        }

        /// <summary>
        /// The int overload of Random.Range excludes the upper bound, so index lies in [0, Count);
        /// the same track can be picked twice in a row. f_Time is parsed as a whole number of
        /// ticks.
        /// </summary>
        void PlayNextMusic()
        {
            int index = UnityEngine.Random.Range(0, listBgmConfig.Count);
            Common.AudioManager.PlayAudio(listBgmConfig[index].f_Resources, Common.eAudioChannel.BGM);
            totalMusicTime = int.Parse(listBgmConfig[index].f_Time);
            curMusicTime = 0;
        }

        /// <summary>
        /// Called once per second by InvokeRepeating; it advances the play time and switches track
        /// when the current one's length is reached.
        /// </summary>
        void MusicTimeCountDown()
        {
            curMusicTime++;
            if (curMusicTime >= totalMusicTime)
            {
                PlayNextMusic();
            }
        }
        #endregion

        #region 刷新动作
        /// <summary>
        /// The button shows while the local player plays an animation card, except for cards whose
        /// f_anim_type is 1; if the card config is not found, the button stays shown.
        /// </summary>
        void RefreshPlayerActionState()
        {
            uint cardID = 0;
            bool state = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayAnimCardID(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.roleId, out cardID);
            RefreshBtnActionState(state);
            if (state)
            {
                Item_t_animation_card scnfig = Config_t_animation_card.Singleton.GetConfig(cardID);
                if (scnfig != null && scnfig.f_anim_type == 1)
                {
                    RefreshBtnActionState(false);
                }
            }
        }

        void RefreshBtnActionState(bool state)
        {
            btnAction.SetActive(state);
        }

        /// <summary>
        /// The new invite is queued and the timer is reset, but the front of the queue is what is
        /// shown again, so later invites wait their turn.
        /// </summary>
        void ReveciveDoAcion(Item_t_animation_card config, uint inviteRoleId)
        {
            ActionAskTipStruct tipStruct = new ActionAskTipStruct();
            tipStruct.config = config;
            tipStruct.inviteRoleId = inviteRoleId;
            askQueue.Enqueue(tipStruct);
            currDue = timeDue;
            ShowAskPanel(askQueue.Peek());
        }

        /// <summary>
        /// The inviter's name is coloured by sex, and f_type 1 selects the plain prompt key while
        /// other types select the vehicle key. If the inviter is not in the room no box is shown,
        /// and the queued entry is left to time out. OK accepts the shown invite and empties the
        /// whole queue.
        /// </summary>
        void ShowAskPanel(ActionAskTipStruct data)
        {
            if (data == null)
            {
                return;
            }
            RoomPlayerData playerInfo = UnityGMClient.Network.Utility.CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(data.inviteRoleId);
            if (playerInfo != null)
            {
                string inviteName = string.Format(Localization.Get(playerInfo.sextype == Sex_Type.Boy ? ("[0071e4]{0}[-]") : ("[ff28c5]{0}[-]")), playerInfo.roleName);
                Item_t_item item = Config_t_item.Singleton.GetConfig(data.config.f_item);
                string str = null;
                if (data.config.f_type != 1)
                {
                    str = string.Format(Localization.Get("IsAchieveInviteActionByVehicle"), inviteName, item.f_Name);
                }
                else
                {
                    str = string.Format(Localization.Get("IsAchieveInviteAction"), inviteName, item.f_Name);
                }
                UIMessageMgr.ShowMessageBoxOKCancel(str, () =>
                {
                    CSingleton<ClientRoom>.Singleton.RespAniCardInvite(data.config.f_id, data.inviteRoleId, true);
                    askQueue.Clear();
                }, CancelHandle, null);
            }
        }

        /// <summary>
        /// Declines the front invite and restarts the timer; an empty queue closes the message box,
        /// otherwise the next invite is shown.
        /// </summary>
        void CancelHandle()
        {
            currDue = timeDue;
            ActionAskTipStruct queMess = askQueue.Dequeue();
            UnityGMClient.Network.Utility.CSingleton<ClientRoom>.Singleton.RespAniCardInvite(queMess.config.f_id, queMess.inviteRoleId, false);
            if (askQueue.Count <= 0)
            {
                UIMessageMgr.HideMessageBoxImmediate();
                return;
            }
            ShowAskPanel(askQueue.Peek());
        }

        /// <summary>
        /// Pending action-card invites; the front entry is the one shown in the message box and the
        /// one CancelHandle declines.
        /// </summary>
        Queue<ActionAskTipStruct> askQueue = new Queue<ActionAskTipStruct>();
        #endregion

        /// <summary>
        /// When the local role is reported, every shown invite cell is cancelled through its own
        /// cancel handler.
        /// </summary>
        void ResObjectInterection(uint roleId, uint index, byte playerIndex)
        {
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID == roleId)
            {
                for (int i = 0, count = listInviteDance.Count; i < count; i++)
                {
                    if (listInviteDance[i].isShow)
                    {
                        listInviteDance[i].OnClickCancel(null);
                    }
                }
            }
        }
    }
}
