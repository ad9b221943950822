/*
 * Runs the wedding-room screen: it lays out the room's twelve seats, tints and guards the start
 * and invite buttons according to whether the local player is host, and reacts to room messages by
 * rebuilding the seat list. Room state is always read from the ClientRoom singleton's CurrRoomInfo
 * rather than kept locally, so every refresh path (enter, quit, host change, seat-level change,
 * player info refresh) simply calls InitPlayerListUI again. Incoming animation-card invites are
 * queued; one prompt is shown for the head of the queue, and Update counts down so an unanswered
 * invite is declined automatically and the next one is shown.
 */
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using GameMessage;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Utility;

namespace Modules.UI
{
    public class UI_MarryRoomWnd : UIWndBase, ILittleRedPointable
    {
        [SerializeField]
        private GameObject btnClose;

        [SerializeField]
        private GameObject btnBegin;

        [SerializeField]
        private GameObject btnInvite;

        [SerializeField]
        private GameObject btnFunCtrl;

        [SerializeField]
        private UIToggle changeGuestsToggle;

        [SerializeField]
        private UIScrollView playerScrollView;

        [SerializeField]
        private UIGrid masterGrid;

        [SerializeField]
        private UIGrid guestsGrid;

        /// <summary>
        /// Cells for seats 0 to 3; InitPlayerListUI indexes it directly, so it needs at least four
        /// entries.
        /// </summary>
        [SerializeField]
        private UI_Cell_MarryPlayerList[] masterPlayers;

        /// <summary>
        /// Cells for seats 4 to 11, indexed as seat minus 4, so it needs at least eight entries.
        /// </summary>
        [SerializeField]
        private UI_Cell_MarryPlayerList[] guests;

        [SerializeField]
        private UI_MarryPromotePosCtrl promotePosCtrl;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_marry_room;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Each listener replaces any earlier onClick on that object rather than adding to it.
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(btnBegin).onClick = OnClickBtnBegin;
            UIEventListener.Get(btnInvite).onClick = OnClickInvitePlayer;
            UIEventListener.Get(btnFunCtrl).onClick = OnClickOpenBtnCtrl;
            
            EventDelegate.Add(changeGuestsToggle.onChange, OnToggleChange);

            // The paths are looked up under this window's transform; the Anchor_TR entry also
            // passes the top currency background as an extra child path.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_3/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_3/Anchor_TR"), ESafeArea.Right, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("Panel_2/Anchor_BR"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_2/Anchor_TL"), ESafeArea.Left);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Every listener added here has a matching RemoveListener in RemoveMessage with the
            // same key and handler; keep the two lists in step when adding a message.
            Messenger<GameMsg_S2C_QuitRoomSuc>.AddListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<EQuitRoomRes>.AddListener(ClientRoom.str_CallbackQuitRoomFail, QuitRoomFailed);
            Messenger<RoomPlayerData>.AddListener(ClientRoom.str_NotifyEnterPlayer, OnEnterPlayerHandle);
            Messenger<EKickPlayerRes>.AddListener(ClientRoom.str_CallbackKickPlayerFail, KickPlayerFailHandle);
            Messenger<uint>.AddListener(ClientRoom.str_NotifyQuitPlayerSuc, QuitPlayer);

            Messenger.AddListener(ClientRoom.QuitRoomFun, QuitMarryRoom);
            Messenger.AddListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, OnChangeRoomHost);
            Messenger.AddListener(ClientRoom.str_NotifyChangeRolePosLevelSuc, OnChangeRolePosLevel);
            Messenger<uint>.AddListener(ClientRoom.str_CallbackChangeRolePosLevelFail, OnChangeRolePosLevelFail);

            Messenger<Item_t_animation_card, uint>.AddListener("Action_ReveciveDoAcion", ReveciveDoAcion);
            Messenger<uint>.AddListener("RefreshOtherPlayerTopUI", OnRefreshPlayerInfo);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_QuitRoomSuc>.RemoveListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<EQuitRoomRes>.RemoveListener(ClientRoom.str_CallbackQuitRoomFail, QuitRoomFailed);
            Messenger<RoomPlayerData>.RemoveListener(ClientRoom.str_NotifyEnterPlayer, OnEnterPlayerHandle);
            Messenger<EKickPlayerRes>.RemoveListener(ClientRoom.str_CallbackKickPlayerFail, KickPlayerFailHandle);
            Messenger<uint>.RemoveListener(ClientRoom.str_NotifyQuitPlayerSuc, QuitPlayer);

            Messenger.RemoveListener(ClientRoom.QuitRoomFun, QuitMarryRoom);
            Messenger.RemoveListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, OnChangeRoomHost);
            Messenger.RemoveListener(ClientRoom.str_NotifyChangeRolePosLevelSuc, OnChangeRolePosLevel);
            Messenger<uint>.RemoveListener(ClientRoom.str_CallbackChangeRolePosLevelFail, OnChangeRolePosLevelFail);

            Messenger<Item_t_animation_card, uint>.RemoveListener("Action_ReveciveDoAcion", ReveciveDoAcion);
            Messenger<uint>.RemoveListener("RefreshOtherPlayerTopUI", OnRefreshPlayerInfo);
        }

        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            // The companion windows and the billboard root follow this window's visibility only
            // once it is ready to show; before that only the base state changes.
            if (ReadyShow)
            {
                UIWndBase uiBase = UIManager.GetUIWnd(UIFlag.ui_world_chat_ctrl);
                if (uiBase != null)
                {
                    uiBase.SetActiveByRoot(state);
                }
                uiBase = UIManager.GetUIWnd(UIFlag.ui_world_up_button);
                if (uiBase != null)
                {
                    uiBase.SetActiveByRoot(state);
                }
                uiBase = UIManager.GetUIWnd(UIFlag.ui_joy_stick);
                if (uiBase != null)
                {
                    uiBase.SetActiveByRoot(state);
                }
                uiBase = UIManager.GetUIWnd(UIFlag.ui_room_common);
                if (uiBase != null)
                {
                    uiBase.SetActiveByRoot(state);
                }
                AppInterface.GUIModule.BillboardUI.SetParentRootActive(state);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The world chat control is opened with voice, optimize and hide-button options
            // switched on, then the seat list and button tints are built from current room data.
            ChatCtrlExtend data = new ChatCtrlExtend();
            data.isOpenVoice = true;
            data.isOpenOptimize = true;
            data.isOpenHideBtn = true;
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_world_chat_ctrl, UIFlag.ui_world, false, data);
            InitPlayerListUI();
            ChangeBtnState();
        }

        private void ChangeBtnState()
        {
            // Tints only, not enabling: the start button is white only for a host while bossId is
            // 0, which matches the guard in OnClickBtnBegin; a non-host sees both buttons black.
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost)
            {
                if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.bossId > 0)
                {
                    btnBegin.GetComponent<UIWidget>().color = Color.black;
                }
                else
                {
                    btnBegin.GetComponent<UIWidget>().color = Color.white;
                }
                btnInvite.GetComponent<UIWidget>().color = Color.white;
            }
            else
            {
                btnBegin.GetComponent<UIWidget>().color = Color.black;
                btnInvite.GetComponent<UIWidget>().color = Color.black;
            }
        }

        private void InitPlayerListUI()
        {
            promotePosCtrl.Refresh();
            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            // Seats 0 to 3 are always passed to their cell, even when empty (playerData null), so
            // the cell decides how an empty master seat looks; seats 4 to 11 are hidden when
            // nobody sits there.
            RoomPlayerData playerData = null;
            for (int i = 0; i < 12; i++)
            {
                playerData = roomInfo.GetPlayerByPos(i);
                if (i < 4)
                {
                    masterPlayers[i].Show(i, playerData, this);
                }
                else
                {
                    if (playerData != null)
                    {
                        guests[i - 4].Show(i, playerData, this);
                    }
                    else
                    {
                        guests[i - 4].Hide();
                    }
                }
            }
            // Both grids are repositioned after the loop so hidden guest cells close up their
            // gaps.
            guestsGrid.Reposition();
            masterGrid.Reposition();
        }

        private void OnToggleChange()
        {
            // The toggle switches which grid is visible; ResetPosition then scrolls the shared
            // scroll view back to its start so the newly shown list is not left at the old offset.
            if (changeGuestsToggle.value)
            {
                masterGrid.gameObject.SetActive(false);
                guestsGrid.gameObject.SetActive(true);
            }
            else
            {
                masterGrid.gameObject.SetActive(true);
                guestsGrid.gameObject.SetActive(false);
            }
            playerScrollView.ResetPosition();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            float volume = AudioManager.GetAudioVolume(eAudioChannel.BGM);
            AudioManager.SetAudioVolume(eAudioChannel.BGM, volume);
        }

        private void OnClickBtnClose(GameObject go)
        {
            // Quitting goes through a confirmation box; only its OK path calls QuitMarryRoom,
            // which just sends the quit request, and the screen changes only when QuitRoomSuc
            // arrives.
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("IsSureQuitRoom"), QuitMarryRoom);
        }

        private void QuitMarryRoom()
        {
            CSingleton<ClientRoom>.Singleton.SendMsgQuitRoom();
        }

        private void QuitRoomSuc(GameMsg_S2C_QuitRoomSuc msg)
        {
            QuitRoom(msg);
        }

        private void QuitRoom(GameMsg_S2C_QuitRoomSuc msg)
        {
            // A non-Normal quit type is shown as a message whose localization key is the enum
            // name, so each such value needs a matching key.
            if (msg.m_nQuitType != EQuitRoomType.Normal)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nQuitType.ToString()));
            }
            AppInterface.RoomModule.QuitRoom();
            // Flags the church map UI to be opened, then reloads the world UI.
            UI_WorldWnd.SetNeedOpenUI(UIFlag.ui_church_map);
            CSingleton<GameLogic>.Singleton.LoadWorldUI(true);
        }

        private void QuitRoomFailed(EQuitRoomRes res)
        {
            // Clears the wait indicator before reporting the failure reason, again keyed by the
            // enum name.
            UIMessageMgr.ShowMsgWait(false);
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
        }

        private void OnClickBtnBegin(GameObject go)
        {
            // Only a host may start, and only while bossId is 0; anyone else gets no feedback
            // here.
            if (!CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost || CSingleton<ClientRoom>.Singleton.CurrRoomInfo.bossId > 0)
                return;

            // Seats 0 and 1 hold the couple; both must be filled before the equipment checks.
            RoomPlayerData player1 = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerByPos(0);
            RoomPlayerData player2 = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerByPos(1);

            if (player1 == null || player2 == null)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的情侣未在房间内。"));
                return;
            }

            // Each partner must have at least one equipped item whose item config has f_Type2
            // equal to Type2; the scan stops at the first match. Whichever partner fails first
            // decides the tip, chosen by whether that partner is the local role.
            bool hasRing = false;
            ushort Type2 = 19;
            for (int i = 0; i < player1.equipIdList.Count; i++)
            {
                if (Config_t_item.Singleton.GetConfig(player1.equipIdList[i]).f_Type2 == Type2)
                {
                    hasRing = true;
                    break;
                }
            }

            if (!hasRing)
            {
                if (player1.roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您未佩戴钻戒"));
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您的情侣未佩戴钻戒"));
                }
                return;
            }
            // The flag is reset so the second partner is checked on its own result, not the
            // first's.
            hasRing = false;
            for (int i = 0; i < player2.equipIdList.Count; i++)
            {
                if (Config_t_item.Singleton.GetConfig(player2.equipIdList[i]).f_Type2 == Type2)
                {
                    hasRing = true;
                    break;
                }
            }
            if (!hasRing)
            {
                if (player2.roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您未佩戴钻戒"));
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您的情侣未佩戴钻戒"));
                }
                return;
            }

            // Reached only when both seats are filled and both partners pass the equipment check.
            CSingleton<ClientRoom>.Singleton.SendMsgStartWedding();
        }

        private void OnClickInvitePlayer(GameObject go)
        {
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost)
            {
                // Only the host may open the invite window; others get a tip.
                UI_InviteFriendWnd.CreateUI(EInviteEntry.Normal);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("UnHostCantOperate"));
            }
        }

        private void OnClickOpenBtnCtrl(GameObject go)
        {
            // Opens the quick-enter panel with this room window passed as the second flag.
            UIManager.ShowUISync(UIFlag.ui_quick_enter, UIFlag.ui_marry_room, null);
        }

        private void OnEnterPlayerHandle(RoomPlayerData playerData)
        {
            InitPlayerListUI();
        }

        private void KickPlayerFailHandle(EKickPlayerRes res)
        {
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
        }


        private void QuitPlayer(uint delID)
        {
            // A departing player's quick-action popup is closed if it is open for that role, then
            // the seat list is rebuilt without them.
            UI_QucikActionWnd wnd = UIManager.GetUIWnd(UIFlag.ui_quick_action) as UI_QucikActionWnd;
            if (null != wnd)
                wnd.QuitPlayerIsHideQuickWndByPos(delID);
            InitPlayerListUI();
        }

        /// <summary>
        /// Public entry point: only the host gets the promote panel for the given seat; for others
        /// the call does nothing.
        /// </summary>
        public void ClickAddPos(int pos)
        {
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost)
            {
                promotePosCtrl.Show(pos);
            }
        }

        /// <summary>
        /// Opens the quick-action popup with the room player as its data; an unknown role ID is
        /// ignored.
        /// </summary>
        public void ClickPlayerIcon(uint roleID)
        {
            RoomPlayerData player = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(roleID);
            if (player != null)
            {
                UIManager.ShowUISync(UIFlag.ui_quick_action, player);
            }
        }

        private void OnChangeRoomHost()
        {
            // A host change alters both the button tints and which seat is shown as host, so both
            // are refreshed.
            ChangeBtnState();
            InitPlayerListUI();
        }

        private void OnChangeRolePosLevel()
        {
            InitPlayerListUI();
        }

        private void OnChangeRolePosLevelFail(uint errorID)
        {
            // The failure ID is turned into a string and used directly as the localization key.
            UIMessageMgr.ShowMessageTips(Localization.Get(errorID.ToString()));
        }

        private void OnRefreshPlayerInfo(uint roleID)
        {
            InitPlayerListUI();
        }

        /// <summary>
        /// Pending animation-card invites, oldest first; only the head is ever shown in the prompt.
        /// </summary>
        Queue<ActionAskTipStruct> askQueue = new Queue<ActionAskTipStruct>();
        /// <summary>
        /// Seconds an invite prompt waits before it is declined automatically.
        /// </summary>
        float timeDue = 10f;
        private float currDue;

        /// <summary>
        /// Each new invite resets the countdown and redisplays the prompt for the queue head, which
        /// is the oldest invite, not the one just added. Example with timeDue 10: invites at t=0
        /// and t=4 reset the timer at t=4, so the first is declined at t=14 and the second then
        /// gets a fresh 10 seconds, until t=24.
        /// </summary>
        void ReveciveDoAcion(Item_t_animation_card config, uint inviteRoleId)
        {
            ActionAskTipStruct action = new ActionAskTipStruct();
            action.config = config;
            action.inviteRoleId = inviteRoleId;
            askQueue.Enqueue(action);
            currDue = timeDue;
            ShowAskPanel(askQueue.Peek());
        }

        void Update()
        {
            // The countdown only runs while something is queued.
            if (askQueue.Count <= 0)
            {
                return;
            }
            currDue -= Time.deltaTime;
            if (currDue <= 0)
            {
                CancelHandle();
            }
        }


        /// <summary>
        /// Declines the head invite (false response to the server), restarts the timer and either
        /// closes the box when the queue is empty or shows the next head. Used both by the timeout
        /// and by the prompt's cancel button.
        /// </summary>
        void CancelHandle()
        {
            currDue = timeDue;
            ActionAskTipStruct action = askQueue.Dequeue();
            CSingleton<ClientRoom>.Singleton.RespAniCardInvite(action.config.f_id, action.inviteRoleId,false);
            if (askQueue.Count <= 0)
            {
                UIMessageMgr.HideMessageBoxImmediate();
            }
            else
            {
                ShowAskPanel(askQueue.Peek());
            }
        }

        void ShowAskPanel(ActionAskTipStruct data)
        {
            // The inviter must still be in the room; if not, no prompt is shown, but the invite
            // stays queued and the timeout in Update will still decline it.
            if (data == null)
            {
                return;
            }

            var inviter = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(data.inviteRoleId);
            if (inviter != null)
            {
                // The inviter's name is wrapped in one of two colour markups, chosen by whether
                // sextype equals Sex_Type.Boy.
                string inviterName = string.Format(Localization.Get(inviter.sextype == (byte)Sex_Type.Boy ? "[0071e4]{0}[-]" : "[ff28c5]{0}[-]"), inviter.roleName);

                Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(data.config.f_item);
                string askText = null;
                // f_type 1 uses the plain action text; every other type uses the vehicle variant.
                // Both are filled with the coloured name and the item's f_Name.
                if (data.config.f_type != 1)
                {
                    askText = string.Format(Localization.Get("IsAchieveInviteActionByVehicle"), inviterName, itemConfig.f_Name);
                }
                else
                {
                    askText = string.Format(Localization.Get("IsAchieveInviteAction"), inviterName, itemConfig.f_Name);
                }
                // Accepting answers true for this invite and then clears the whole queue, so other
                // pending invites get no response from this window.
                UIMessageMgr.ShowMessageBoxOKCancel(askText, okCallBack: () =>
                {
                    CSingleton<ClientRoom>.Singleton.RespAniCardInvite(data.config.f_id, data.inviteRoleId, true);
                    askQueue.Clear();
                    
                }, cancelCallBack: CancelHandle);
            }
        }

        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // One red point is registered on the function-control button's widget at offset 32,32,
            // with visibility decided by the quick-enter helper.
            yield return new LittleRedPoint(eFuncOpenKey.Marray, this.btnFunCtrl.GetComponent<UIWidget>(), new Vector3(32f, 32f), LittleRedPointHelper.ShowRedPoint_QuickEnterButton);
        }

    }
}
