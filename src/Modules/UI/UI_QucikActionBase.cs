/*
 * Shows a popup for one room player: their head photo and frame in the middle and a ring of
 * quick-action buttons around them. OnShowWnd takes the player from the window data, starts async
 * texture loads and builds the buttons once, then holds ReadyShow false until the other-player
 * info reply sets it back. Closing runs the reverse animation, whose finish event calls HidePanel;
 * OnHideWnd releases the frame asset, hides and clears the buttons and unsubscribes that event, so
 * show and hide must stay paired. The class also handles host-change requests and friend
 * applications for the shown player.
 */
using Common;
using Common.Messenger;
using ClientData;
using GameMessage;
using System;
using System.Collections.Generic;
using UIAnimation.Actions;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Utility;

namespace Modules.UI
{
    internal class UI_QucikActionBase : UIWndBase
    {
        [SerializeField]
        private GameObject m_BgBtn;

        [SerializeField]
        private UITexture texIocn;

        [SerializeField]
        private UITexture texFrame;

        [SerializeField]
        private ActionRunner forwardAR;

        [SerializeField]
        private ActionRunner reverseAR;

        [SerializeField]
        protected GameObject itemParentObj;

        [SerializeField]
        private GameObject itemObj;

        [SerializeField]
        private Transform root;

        /// <summary>
        /// The room player the popup is about; set in OnShowWndEx and left unchanged when the
        /// window data has no extra data.
        /// </summary>
        protected RoomPlayerData m_PlayerData;

        private ImageAssetItem frameAsset;

        public override void OnReadShow()
        {
            base.OnReadShow();
            // The root starts at zero scale each time the window is ready, and the forward
            // animation then runs from there.
            root.localScale = Vector3.zero;
            if (forwardAR)
            {
                forwardAR.Run();
            }
        }

        /// <summary>
        /// Both animation runners are stopped whenever the object is disabled, so none keeps
        /// running on a hidden popup.
        /// </summary>
        private void OnDisable()
        {
            if (forwardAR)
            {
                forwardAR.Stop();
            }
            if (reverseAR)
            {
                reverseAR.Stop();
            }
            
        }

        protected override void Awake()
        {
            base.Awake();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Subscribed on every show and removed in OnHideWnd, so the reverse animation's finish
            // hides the panel exactly once per showing.
            reverseAR.OnFinishedAllActionsEvent += HidePanel;
            OnShowWndEx(wndData);

            if (m_PlayerData != null)
            {
                string frameName = ItemCommonDef.GetPlayerFrameName(m_PlayerData.FrameID);
                frameAsset = new ImageAssetItem("ItemIcon/", frameName);
                frameAsset.Load(() =>
                {
                    texFrame.mainTexture = frameAsset.TexObject;
                });

                // The head photo is requested with the local player's server ID together with the
                // shown player's role ID and sex.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, m_PlayerData.roleId, m_PlayerData.sextype, delegate (PhotoItem _data)
                {
                    texIocn.mainTexture = _data.texture; 
                });
            }

            ShowItems();

            // ReadyShow stays false until the "GetOtherRoleInfo" reply reaches OnGetPlayerInfoRes.
            if (m_PlayerData != null)
            {
                ReadyShow = false;
                CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(m_PlayerData.roleId);
            }
        }

        /// <summary>
        /// Subclasses can override this to read other window data; the base version only accepts
        /// ExData that is a RoomPlayerData.
        /// </summary>
        protected virtual void OnShowWndEx(UIWndData wndData)
        {
            if (wndData.ExData != null)
            {
                m_PlayerData = wndData.ExData as RoomPlayerData;
            }
        }

        private void OnGetPlayerInfoRes(OtherPlayerInfo player)
        {
            ReadyShow = true;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_IsShow = false;
            // The frame asset is destroyed and the textures cleared so the next showing does not
            // display the previous player's images while new ones load.
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
            texFrame.mainTexture = null;
            texIocn.mainTexture = null;
            // Items are hidden and the list emptied, which lets ShowItems build a fresh ring next
            // time.
            for (int i = 0, setp = quickActionItemList.Count; i < setp; i++)
            {
                quickActionItemList[i].Hide();
            }
            quickActionItemList.Clear();
            reverseAR.OnFinishedAllActionsEvent -= HidePanel;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            Messenger.AddListener("RoomHideQuickOperationPanel", HidePanel);
            Messenger.AddListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, OnChangeRoomHostSuc);
            Messenger<EChangeRoomHostRes>.AddListener(ClientRoom.str_CallbackChangeRoomHostFail, OnChangeRoomHostFail);
            Messenger<RoomPlayerData>.AddListener("Str_OnFriendApplyClick", AddFriend);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            Messenger.RemoveListener("RoomHideQuickOperationPanel", HidePanel);
            Messenger.RemoveListener(ClientRoom.str_NotifyChangeRoomHostSucHandle, OnChangeRoomHostSuc);
            Messenger<EChangeRoomHostRes>.RemoveListener(ClientRoom.str_CallbackChangeRoomHostFail, OnChangeRoomHostFail);
            Messenger<RoomPlayerData>.RemoveListener("Str_OnFriendApplyClick", AddFriend);
        }

        private void HideGameWnd()
        {
            // Hides only after m_IsShow has been cleared, which HidePanel and OnHideWnd both do.
            if (!m_IsShow)
            {
                UIManager.HideUIWnd(UIID);
            }
        }


        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BgBtn).onClick = OnCickBgBtn;
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_quick_action;
        }

        private void ShowItems()
        {
            // Builds the ring only when the list is empty. Buttons sit on a circle of radius 180
            // with an angular step of 360 / count; an empty action list uses count 1 to avoid
            // dividing by zero. Skipped Track entries do not advance m but still count in the
            // step, so with 4 actions and Track skipped the three buttons sit at 0, 90 and 180
            // degrees and one quarter stays empty.
            if (quickActionItemList.Count == 0)
            {
                List<QuickActionType> actionList = CSingleton<ClientRoom>.Singleton.GetQuickOperationList();
                
                float radius = 180;
                Vector3 org = Vector3.zero;
                int cnt = actionList.Count == 0 ? 1 :actionList.Count ;
                float angle = (360f / cnt) * Mathf.Deg2Rad;
                int m = 0;
                foreach (QuickActionType i in actionList)
                {
                    if (!GameDefine.IsTrackOpen && i == QuickActionType.Track)
                    {
                        continue;
                    }
                    GameObject goItem = NGUITools.AddChild(itemParentObj, itemObj);
                    goItem.name = i.ToString().ToLowerInvariant();
                    QuickActionBtnItemCtrl itemCtrl = goItem.GetComponent<QuickActionBtnItemCtrl>();
                    float x = radius * Mathf.Cos(angle * m);
                    float y = radius * Mathf.Sin(angle * m);
                    Vector3 pos = new Vector3(x, y, 0) + org;
                    itemCtrl.InitInfo(m_PlayerData, i, pos);
                    quickActionItemList.Add(itemCtrl);
                    m++;
                }

                SetQuickActionItem();
            }
        }

        /// <summary>
        /// Hook for subclasses, called once right after the ring has been built.
        /// </summary>
        protected virtual void SetQuickActionItem()
        {

        }



        private void OnCickBgBtn(GameObject go)
        {
            // The background click only starts the reverse animation; the panel hides when that
            // animation's finish event calls HidePanel.
            if (null != reverseAR)
                reverseAR.Run();
        }

        protected void HidePanel()
        {
            m_IsShow = false;
            HideGameWnd();
        }

        public void QuitPlayerIsHideQuickWndByPos(uint delID)
        {
            // Closes only if the popup is active and shows the departing role.
            if (gameObject.activeSelf && m_PlayerData != null && m_PlayerData.roleId == delID)
            {
                HidePanel();
            }
        }

        protected bool m_IsShow = true;

        protected List<QuickActionBtnItemCtrl> quickActionItemList = new List<QuickActionBtnItemCtrl>();

        public void AddFriend(RoomPlayerData player)
        {
            CSingleton<ClientFriend>.Singleton.FriendApply(player.roleId,player.sextype,player.roleName);
        }

        #region 房主换人
        /// <summary>
        /// Shows the wait indicator until OnChangeRoomHostSuc or OnChangeRoomHostFail clears it.
        /// </summary>
        public void SendChangeRoomHost(short newHostPos)
        {
            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientRoom>.Singleton.SendMsgChangeRoomHost(newHostPos);
        }

        public void OnChangeRoomHostSuc()
        {
            UIMessageMgr.ShowMsgWait(false);
            UIManager.HideUIWnd(m_UIID);
        }

        /// <summary>
        /// Both outcomes close this window; a message keyed by the result name is shown unless the
        /// result is Change_Success.
        /// </summary>
        public void OnChangeRoomHostFail(EChangeRoomHostRes res)
        {
            UIMessageMgr.ShowMsgWait(false);
            UIManager.HideUIWnd(m_UIID);
            if (res != EChangeRoomHostRes.Change_Success)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
            }
        }

        #endregion
    }
}
